/*
 * Tests CekSenetAnaBll, which handles batches, and DisTicaretMasrafDekontuBll, which handles
 * statements, against a Company that each test creates and disposes in a using block. Each call
 * builds a service from company.Task, passing data to save, an id string such as
 * "CekBankaBordrosu;1" or "Alis;1;True", a dto or a query, and the test asserts on the TResult it
 * returns. Setup saves go through the same Post methods as the behaviour under test, so later
 * expected numbers depend on the order of the earlier saves. TradeCompany also writes held
 * distribution rows straight into TBLDISTICDAGBELGE, and the last test edits a static set on
 * Kernel and restores it.
 */
using System;
using System.Linq;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using Xunit;
using static NetOpenX.Rest.Model.Enums.JTCekSenType;
using static NetOpenX.Rest.Model.Enums.JTDisTicTip;

namespace NetOpenX.Rest.Tests
{
    public class BatchesAndStatementsTests
    {
        /// <summary>
        /// Document i, counting from 0, gets an SC_TUTAR of 100 * (i + 1), so "C2" and "C3" carry
        /// 100 and 200, the amounts the first test expects back; BordroNo is left unset.
        /// </summary>
        private static CheckAndPNotesMain Batch(JTCekSenType tip, params string[] docs)
        {
            return new CheckAndPNotesMain { Tip = tip, Evraklar = docs.Select((no, i) => new CheckAndPNotes { SC_NO = no, SC_TUTAR = 100 * (i + 1) }).ToList() };
        }

        /// <summary>
        /// Returns the result unchecked, so a setup save that ignores it lets a failed save go
        /// unnoticed until a later assertion.
        /// </summary>
        private static TResult<CheckAndPNotesMain> Save(Company company, CheckAndPNotesMain batch)
        {
            return new CekSenetAnaBll(company.Task(data: batch)).PostInternal();
        }

        /// <summary>
        /// Asserts success before touching Data, with ErrorDesc as the failure message, so a failed
        /// call stops the test with the service's own error text; then gives the SC_NO values in
        /// order.
        /// </summary>
        private static string[] Docs(TResult<CheckAndPNotesMain> result)
        {
            Assert.True(result.IsSuccessful, result.ErrorDesc);
            return result.Data.Evraklar.Select(e => e.SC_NO).ToArray();
        }

        [Fact]
        public void BatchSaveNumbersAMainPortfolioBatchAndKeepsAGivenBankBatchNumber()
        {
            using (Company company = new Company())
            {
                // This first batch takes the first number, which is why the next one is expected
                // back with BordroNo "2".
                Save(company, Batch(CekAnaBordrosu, "C1"));
                var main = Save(company, Batch(CekAnaBordrosu, "C2", "C3"));
                var bankBatch = Batch(SenetBankaBordrosu, "S1", "S2");
                // With OtoNumaraGetir off, the given BordroNo "B7" is expected on every saved
                // document's SC_VERB_NO instead of a generated number.
                bankBatch.OtoNumaraGetir = false;
                bankBatch.BordroNo = "B7";
                var bank = Save(company, bankBatch);

                Assert.Equal(new[] { "C2", "C3" }, Docs(main));
                Assert.Equal("2", main.Data.BordroNo);
                Assert.Equal(new[] { 100.0, 200.0 }, main.Data.Evraklar.Select(e => e.SC_TUTAR.Value));
                Assert.Equal(new[] { "S1", "S2" }, Docs(bank));
                Assert.All(bank.Data.Evraklar, e => Assert.Equal("B7", e.SC_VERB_NO));
            }
        }

        [Fact]
        public void BatchListGivesThePageOfBatchesOfTheTypeEachWhole()
        {
            using (Company company = new Company())
            {
                Save(company, Batch(CekAnaBordrosu, "C1", "C2"));
                Save(company, Batch(CekAnaBordrosu, "C3", "C4", "C5"));
                Save(company, Batch(CekAnaBordrosu, "C6"));
                Save(company, Batch(SenetAnaBordrosu, "S1"));
                // Limit 1 with Offset 1 skips one batch of the type and takes the next: of the
                // three CekAnaBordrosu batches, with the SenetAnaBordrosu one left out, that is
                // batch "2". TotalCount is still expected to count all three, and Offset is
                // expected back unchanged.
                var query = new QueryManager { qpm = new RequestParamManager { Limit = 1, Offset = 1 } };

                var result = new CekSenetAnaBll(company.Task(dto: CekAnaBordrosu, query: query)).GetInternal();

                Assert.True(result.IsSuccessful, result.ErrorDesc);
                Assert.Equal(3, result.TotalCount);
                Assert.Equal(1, result.Offset);
                Assert.Equal("2", result.Data.Single().BordroNo);
                // The batch on the page is expected whole, with all three of its documents.
                Assert.Equal(new[] { "C3", "C4", "C5" }, result.Data.Single().Evraklar.Select(e => e.SC_NO));
            }
        }

        [Fact]
        public void BatchReadByIdOrDtoAndAnUnknownBatchGivesNoData()
        {
            using (Company company = new Company())
            {
                Save(company, Batch(CekBankaBordrosu, "C1", "C2"));
                // Tip and BordroNo name the same batch as the id "CekBankaBordrosu;1" (type name,
                // then batch number), so both reads expect the same two documents.
                var param = new CheckAndPNotesMainParam { Tip = CekBankaBordrosu, BordroNo = "1" };

                Assert.Equal(new[] { "C1", "C2" }, Docs(new CekSenetAnaBll(company.Task(id: "CekBankaBordrosu;1")).GetInternalById()));
                Assert.Equal(new[] { "C1", "C2" }, Docs(new CekSenetAnaBll(company.Task(dto: param)).GetInternalById()));
                // No batch 9 was saved; the read is expected to report failure with null Data
                // rather than throw.
                var unknown = new CekSenetAnaBll(company.Task(id: "CekBankaBordrosu;9")).GetInternalById();
                Assert.False(unknown.IsSuccessful);
                Assert.Null(unknown.Data);
                // PutInternal is expected to throw NotSupportedException instead of returning a
                // failed result.
                Assert.Throws<NotSupportedException>(() => new CekSenetAnaBll(company.Task(id: "CekBankaBordrosu;1")).PutInternal());
            }
        }

        [Fact]
        public void BatchDeleteByIdRemovesTheWholeBatchOnly()
        {
            using (Company company = new Company())
            {
                // These saves become SenetBankaBordrosu batches 1 and 2, the numbers the ids below
                // rely on.
                Save(company, Batch(SenetBankaBordrosu, "S1", "S2"));
                Save(company, Batch(SenetBankaBordrosu, "S3"));

                var result = new CekSenetAnaBll(company.Task(id: "SenetBankaBordrosu;1")).DeleteInternal();

                Assert.True(result.IsSuccessful, result.ErrorDesc);
                Assert.Null(new CekSenetAnaBll(company.Task(id: "SenetBankaBordrosu;1")).GetInternalById().Data);
                Assert.Equal(new[] { "S3" }, Docs(new CekSenetAnaBll(company.Task(id: "SenetBankaBordrosu;2")).GetInternalById()));
            }
        }

        /// <summary>
        /// Every item gets EXPORTREFNO "EXP1", under which TradeCompany holds two distribution
        /// rows, and no MasrafDagitim; with no codes the item list is empty, not null.
        /// </summary>
        private static ForeignTradeExpenseStatement Statement(JTDisTicTip tip, params string[] lines)
        {
            return new ForeignTradeExpenseStatement
            {
                DisTicTip = tip,
                Aciklama = "MASRAF",
                MasrafKalems = lines.Select(code => new ForeignTradeExpenseStatementItem { MasrafKodu = code, EXPORTREFNO = "EXP1" }).ToList()
            };
        }

        private static ForeignTradeExpenseStatementItem Distributed(double toF1Line1)
        {
            return new ForeignTradeExpenseStatementItem
            {
                MasrafKodu = "NAVLUN",
                EXPORTREFNO = "EXP1",
                MasrafDagitim = new ForeignTradeStatementDistribution
                {
                    MasrafDagitimBelges = new[] { Doc("F1", 1, toF1Line1), Doc("F9", 1, 5) }.ToList()
                }
            };
        }

        private static ForeignTradeStatementDistributionDocument Doc(string no, int line, double share)
        {
            return new ForeignTradeStatementDistributionDocument { BelgeNo = no, KalemSira = line, DagitimTutari = share };
        }

        private static TResult<ForeignTradeExpenseStatement> Post(Company company, ForeignTradeExpenseStatement statement)
        {
            return new DisTicaretMasrafDekontuBll(company.Task(data: statement)).PostInternal();
        }

        private static Company TradeCompany()
        {
            Company company = new Company();
            foreach (var held in new[] { Tuple.Create("EXP1", 1, 10.0), Tuple.Create("EXP1", 2, 20.0), Tuple.Create("EXP2", 1, 30.0) })
                company.Sirket.Yaz("TBLDISTICDAGBELGE", new DisTicDekMasrafDagitimBelge { EXPORTREFNO = held.Item1, BelgeNo = "F1", KalemSira = held.Item2, DagitimTutari = held.Item3 });
            return company;
        }

        /// <summary>
        /// Needs MasrafDagitim and its document list to be set, and every share to have a value,
        /// because Nullable.Value throws on an empty one.
        /// </summary>
        private static double[] Shares(ForeignTradeExpenseStatementItem line)
        {
            return line.MasrafDagitim.MasrafDagitimBelges.Select(b => b.DagitimTutari.Value).ToArray();
        }

        [Fact]
        public void StatementSaveNumbersOverlaysThePurchaseDistributionAndReplacesUnderAGivenNumber()
        {
            using (Company company = TradeCompany())
            {
                var statement = Statement(Alis, "SIGORTA");
                statement.MasrafKalems.Add(Distributed(60));

                var saved = Post(company, statement);

                Assert.True(saved.IsSuccessful, saved.ErrorDesc);
                Assert.Equal(1, saved.Data.DekontNo);
                Assert.Equal(new[] { "SIGORTA", "NAVLUN" }, saved.Data.MasrafKalems.Select(k => k.MasrafKodu));
                Assert.Equal(new[] { 60.0, 20.0 }, Shares(saved.Data.MasrafKalems[1]));

                var export = Statement(Ihracat);
                export.MasrafKalems.Add(Distributed(99));
                // An Ihracat statement also expects DekontNo 1, so numbering is expected to run
                // separately for each DisTicTip, and its share of 99 must leave the Alis statement
                // read below untouched.
                Assert.Equal(1, Post(company, export).Data.DekontNo);
                var failing = Statement(Alis);
                // A post under an existing DekontNo with MasrafKalems null is expected to fail,
                // and the read that follows expects statement 1 unchanged, so a failed replacement
                // may not remove the stored one.
                failing.DekontNo = 1;
                failing.MasrafKalems = null;
                Assert.False(Post(company, failing).IsSuccessful);
                // The third id part True brings the distribution documents; the read test shows a
                // dto read without them.
                Assert.Equal(new[] { 60.0, 20.0 }, Shares(new DisTicaretMasrafDekontuBll(company.Task(id: "Alis;1;True")).GetInternalById().Data.MasrafKalems[1]));

                var replacement = Statement(Alis, "GUMRUK");
                replacement.DekontNo = 1;
                replacement.MasrafKalems.Add(Distributed(70));
                var replaced = Post(company, replacement);
                Assert.Equal(new[] { "GUMRUK", "NAVLUN" }, replaced.Data.MasrafKalems.Select(k => k.MasrafKodu));
                Assert.Equal(new[] { 70.0, 20.0 }, Shares(replaced.Data.MasrafKalems[1]));
            }
        }

        [Fact]
        public void StatementListGivesThePageOfTheTypeEachReadInFull()
        {
            using (Company company = TradeCompany())
            {
                Post(company, Statement(Alis, "A1", "A2"));
                Post(company, Statement(Ihracat, "I1"));
                Post(company, Statement(Alis, "A3"));
                Post(company, Statement(Alis, "A4"));
                // Limit 2 takes the first two of the three Alis statements; with IsExpandLevelFull
                // each is expected with its items and held distribution, so A1 shows the seeded 10
                // and 20.
                var query = new QueryManager { qpm = new RequestParamManager { Limit = 2, IsExpandLevelFull = true } };

                var result = new DisTicaretMasrafDekontuBll(company.Task(dto: Alis, query: query)).GetInternal();

                Assert.True(result.IsSuccessful, result.ErrorDesc);
                Assert.Equal(3, result.TotalCount);
                Assert.Equal(new int?[] { 1, 2 }, result.Data.Select(d => d.DekontNo));
                Assert.Equal(new[] { "A1", "A2" }, result.Data[0].MasrafKalems.Select(k => k.MasrafKodu));
                Assert.Equal(new[] { 10.0, 20.0 }, Shares(result.Data[0].MasrafKalems[0]));
            }
        }

        [Fact]
        public void StatementReadByIdOrDtoWithOrWithoutDistribution()
        {
            using (Company company = TradeCompany())
            {
                Post(company, Statement(Alis, "A1"));
                // Read by dto, the item is expected to have a MasrafDagitim whose document list is
                // null.
                var param = new ForeignTradeExpenseStatementParam { DisTicTip = Alis, DekontNo = 1 };

                var byId = new DisTicaretMasrafDekontuBll(company.Task(id: "Alis;1;True")).GetInternalById();
                var byDto = new DisTicaretMasrafDekontuBll(company.Task(dto: param)).GetInternalById();

                Assert.Equal("MASRAF", byId.Data.Aciklama);
                Assert.Equal(new[] { 10.0, 20.0 }, Shares(byId.Data.MasrafKalems.Single()));
                Assert.Equal("A1", byDto.Data.MasrafKalems.Single().MasrafKodu);
                Assert.Null(byDto.Data.MasrafKalems.Single().MasrafDagitim.MasrafDagitimBelges);
            }
        }

        [Fact]
        public void StatementPutReplacesTheRouteStatementAndDeleteRemovesIt()
        {
            using (Company company = TradeCompany())
            {
                Post(company, Statement(Alis, "A1"));
                Post(company, Statement(Alis, "A2"));
                var body = Statement(Ihracat, "B1", "B2");
                // The body says Ihracat, but the route "Alis;1" is expected to decide: the result
                // keeps DisTicTip Alis and takes the body's items B1 and B2.
                body.DekontNo = 7;

                var put = new DisTicaretMasrafDekontuBll(company.Task(id: "Alis;1", data: body)).PutInternal();
                var deleted = new DisTicaretMasrafDekontuBll(company.Task(id: "Alis;2")).DeleteInternal();

                Assert.True(put.IsSuccessful, put.ErrorDesc);
                Assert.Equal(new[] { "B1", "B2" }, put.Data.MasrafKalems.Select(k => k.MasrafKodu));
                Assert.Equal(Alis, put.Data.DisTicTip);
                Assert.True(deleted.IsSuccessful, deleted.ErrorDesc);
                // After the delete, statement 2 is expected to be unreadable and only statement 1
                // to remain of type Alis.
                Assert.False(new DisTicaretMasrafDekontuBll(company.Task(id: "Alis;2")).GetInternalById().IsSuccessful);
                Assert.Equal(1, new DisTicaretMasrafDekontuBll(company.Task(dto: Alis)).GetInternal().TotalCount);
            }
        }

        [Fact]
        public void ListsNeedTheTypesRight()
        {
            using (Company company = new Company())
            {
                // Kernel.StandInReddedilenHaklar is static and shared by every test, so these
                // entries are removed again in finally even when an assertion fails; left in, they
                // would stay in effect for tests that run afterwards.
                var refused = new[] { Tuple.Create(9, 2, TNXHakTipi.Listeleme), Tuple.Create(48, 32, TNXHakTipi.EKRAN_DEGISTIRME) };
                Kernel.StandInReddedilenHaklar.UnionWith(refused);
                try
                {
                    // With the entries in place, both list calls are expected to report failure
                    // rather than throw.
                    Assert.False(new CekSenetAnaBll(company.Task(dto: CekAnaBordrosu)).GetInternal().IsSuccessful);
                    Assert.False(new DisTicaretMasrafDekontuBll(company.Task(dto: Alis)).GetInternal().IsSuccessful);
                }
                finally
                {
                    Kernel.StandInReddedilenHaklar.ExceptWith(refused);
                }
            }
        }
    }
}
