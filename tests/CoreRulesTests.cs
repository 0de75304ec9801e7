/*
 * Exercises core query and mapping helpers through four xUnit facts: a distinct query's count and
 * page, copying and resetting a QueryManager, filling an IModel from a DataRow, and copying model
 * values onto a plain object with ToCom and ToComUpdated. Sample and Engine are the paired shapes
 * for the last two facts. Sample holds only nullable values, while Engine holds plain ones and
 * counts the writes to Number, so a fact can see whether a setter ran at all. Each fact builds its
 * own objects, so the facts share no state.
 */
using System;
using System.Data;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Dorlevel.Helpers;
using NetOpenX.Rest.Model.NetOpenX;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public class CoreRulesTests
    {
        /// <summary>
        /// Second has the value 2, matching the long 2 stored in the Kind column and the int that
        /// Engine.Kind expects.
        /// </summary>
        public enum Kind { None = 0, Second = 2 }

        /// <summary>
        /// Every property is nullable, so a null can tell ToCom to leave the target alone and a
        /// DBNull cell can be read back as null.
        /// </summary>
        public class Sample : IModel
        {
            public int? Number { get; set; }
            public double? Amount { get; set; }
            public string Text { get; set; }
            public DateTime? Date { get; set; }
            public Kind? Kind { get; set; }
        }

        /// <summary>
        /// Has the same property names as Sample but non-nullable types, and Kind is an int here
        /// where Sample's is an enum, so copying between them has to convert.
        /// </summary>
        public class Engine
        {
            private int number;
            /// <summary>
            /// The Number setter increments this counter. Facts zero it before a call and read it
            /// afterwards to tell whether Number was assigned, even when the value was the same.
            /// </summary>
            public int NumberWrites;
            public int Number { get { return number; } set { number = value; NumberWrites++; } }
            public double Amount { get; set; }
            public string Text { get; set; }
            public DateTime Date { get; set; }
            public int Kind { get; set; }
        }

        [Fact]
        public void DistinctQueryCountsAndPagesDistinctValues()
        {
            using (Company company = new Company())
            using (Conn conn = new Conn(company.Auth.ProviderName, company.Auth.ConnectionString))
            {
                // Five rows hold three distinct names. Once A is filtered out, only B and C
                // remain, so the count query is expected to give 2.
                foreach (string name in new[] { "A", "B", "B", "C", "C" })
                    company.Sirket.Yaz("TBLDOVIZ", new ForExs { Sira = 1, ISIM = name });
                // Limit 1 with Offset 1 skips the first distinct value, B, and keeps only C.
                QueryManager query = new QueryManager { qpm = new RequestParamManager { Filter = "ISIM <> 'A'", Limit = 1, Offset = 1 } };

                query.GenerateDistinctSelectQuery(typeof(ForExs), "ISIM", "");
                // The count query and the page query run as one batch, so table 0 holds the count
                // and table 1 holds the page.
                DataSet ds = conn.ReadDataAsDS(query.LastCountQuery + ";" + query.LastQuery);

                Assert.Equal(2, Convert.ToInt32(ds.Tables[0].Rows[0][0]));
                Assert.Equal(1, ds.Tables[1].Rows.Count);
                Assert.Equal("C", ds.Tables[1].Rows[0]["ISIM"]);
            }
        }

        [Fact]
        public void CopyIsIndependentAndResetClearsFilterAndPage()
        {
            QueryManager query = new QueryManager { qpm = new RequestParamManager { Filter = "A = 1", Limit = 5, Offset = 10 } };

            // Copy has to give the copy its own qpm. The appends and Reset below touch only the
            // copy, and the original keeps its filter and limit.
            QueryManager copy = query.Copy();
            copy.qpm.FilterAppendCondition("B = 2");
            // This runs before Reset, so whatever it does to the copy's filter is cleared again.
            copy.qpm.FilterAppendCondition("");
            copy.Reset();

            Assert.Equal("A = 1", query.qpm.Filter);
            Assert.Equal(5, query.qpm.Limit);
            // After Reset the copy has no filter or paging, so the simple query is a bare SELECT
            // over the table name given.
            Assert.Equal("SELECT * FROM T", copy.GenerateSimpleQuery(typeof(ForExs), "T"));
            query.qpm.FilterAppendCondition("B = 2");
            // Appending wraps the existing filter and the new condition each in parentheses and
            // joins them with AND.
            Assert.Equal("(A = 1) AND (B = 2)", query.qpm.Filter);
        }

        [Fact]
        public void RowFillsNullableAndEnumProperties()
        {
            DataTable table = new DataTable();
            // Number and Kind are long columns while the properties are int? and Kind?, so ToJson
            // must convert the cell type rather than assign it directly.
            table.Columns.Add("Number", typeof(long));
            table.Columns.Add("Amount", typeof(double));
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            table.Columns.Add("Kind", typeof(long));
            table.Rows.Add(7L, 2.5, "x", new DateTime(2026, 1, 2), 2L);
            // This all-DBNull row checks that nulls overwrite values already set on the target,
            // here Number 1 and Text "old".
            table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            Sample filled = new Sample();
            Sample empty = new Sample { Number = 1, Text = "old" };

            filled.ToJson(table.Rows[0]);
            empty.ToJson(table.Rows[1]);

            Assert.Equal(7, filled.Number);
            Assert.Equal(2.5, filled.Amount);
            Assert.Equal("x", filled.Text);
            Assert.Equal(new DateTime(2026, 1, 2), filled.Date);
            // The long 2 in the Kind column comes back as Kind.Second.
            Assert.Equal(Kind.Second, filled.Kind);
            Assert.Null(empty.Number);
            Assert.Null(empty.Text);
        }

        [Fact]
        public void ToComSkipsNullsAndToComUpdatedWritesOnlyWhatDiffers()
        {
            Engine engine = new Engine { Number = 1, Text = "keep", Amount = 3 };
            // Only Number and Kind are set on the source. Text and Amount are null there, so ToCom
            // leaves engine.Text as "keep".
            new Sample { Number = 5, Kind = Kind.Second }.ToCom(ref engine);

            Assert.Equal(5, engine.Number);
            Assert.Equal(2, engine.Kind);
            Assert.Equal("keep", engine.Text);

            // Resets the counter so that only writes made by ToComUpdated are counted.
            engine.NumberWrites = 0;
            // Number 5 equals the engine's current value, so ToComUpdated must not write it.
            // Amount and Date differ and are written, and Text is null, so it stays.
            new Sample { Number = 5, Amount = 4, Date = new DateTime(2026, 3, 4) }.ToComUpdated(ref engine);

            Assert.Equal(0, engine.NumberWrites);
            Assert.Equal(4, engine.Amount);
            Assert.Equal(new DateTime(2026, 3, 4), engine.Date);
            Assert.Equal("keep", engine.Text);
        }
    }
}
