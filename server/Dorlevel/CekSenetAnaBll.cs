/*
 * Reads, creates and deletes cheque and promissory-note batches, using SQL for reads and COM
 * kernel objects for writes. A batch is addressed by the string "Tip;BordroNo", which GetParam
 * splits unless the dto parameter is already a CheckAndPNotesMainParam. The batch type picks both
 * the table, through EnumToDbDictionary, and the key column: SC_ALB_NO for the two main types and
 * SC_VERB_NO for the two bank types. GetInternal lists the distinct batch numbers, then sets Id
 * and calls GetInternalById once per number to load that batch's documents. PostInternal saves
 * through the COM objects and returns the batch reloaded the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Exceptions;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using NetOpenX.Rest.Utils;
using NetOpenX.Rest.Model.Custom;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    /// <summary>
    /// Put and Patch throw NotSupportedException, so only list, single read, create and delete are
    /// served.
    /// </summary>
    public class CekSenetAnaBll : BaseBll<CheckAndPNotesMain>, IBaseBll<CheckAndPNotesMain>
    {
        /// <summary>
        /// Passed as the third argument of every CheckUserAuths call in GetInternal; the
        /// single-read, create and delete paths make no such call.
        /// </summary>
        private const TNXHakTipi ListeHakTipi = (TNXHakTipi)3;

        public CekSenetAnaBll(TaskParams prms) : base(prms) { }

        public TSelectData<CheckAndPNotesMain> GetInternal()
        {
            var resultList = new List<CheckAndPNotesMain>();
            Conn conn = null;

            try
            {
                // Here the dto parameter holds the batch type alone, not a
                // CheckAndPNotesMainParam, so the nested GetInternalById calls fall back to
                // parsing Id.
                JTCekSenType tip = Params.Get("dto");


                // Kept as is when the type matches no case below.
                var columnName = "SC_ALB_NO"; 

                // Each type checks its own permission pair before any query is built.
                switch (tip)
                {
                        case JTCekSenType.CekAnaBordrosu:

                            CheckUserAuths(9, 2, ListeHakTipi);
                            columnName = "SC_ALB_NO";
                            break;
                        
                        case JTCekSenType.SenetAnaBordrosu:

                            CheckUserAuths(7, 2, ListeHakTipi);
                            columnName = "SC_ALB_NO";
                            break;

                        case JTCekSenType.CekBankaBordrosu:

                            CheckUserAuths(10, 2, ListeHakTipi);
                            columnName = "SC_VERB_NO";
                            break;

                        case JTCekSenType.SenetBankaBordrosu:

                            CheckUserAuths(8, 2, ListeHakTipi);
                            columnName = "SC_VERB_NO";
                            break;
                    }

                // A type missing from EnumToDbDictionary makes the indexer throw
                // KeyNotFoundException, which the catch turns into UnexpectedServerError.
                Query.GenerateDistinctSelectQuery(typeof(CheckAndPNotes), columnName, EnumToDbDictionary[tip]);
                conn = GetConnection();


                int totalCount;

                // The count query and the page query go in one round trip, so Tables[0] holds the
                // total and Tables[1] the page of distinct batch numbers.
                using (var data = conn.ReadDataAsDS((Query.LastCountQuery) + ";" + Query.LastQuery))
                {
                    // The total comes from the count query, not from the rows read, so it can
                    // differ from resultList.Count.
                    totalCount = Convert.ToInt32(data.Tables[0].Rows[0][0]);

                    if (data.Tables.Count > 1)
                    {
                        using (DataTable dt = data.Tables[1])
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Id is shared state that GetInternalById reads through GetParam;
                                // for example, type CekBankaBordrosu and number 42 give
                                // "CekBankaBordrosu;42".
                                Id = tip + ";" + dr[columnName];
                                // Each batch number costs one more query, and a batch that returns
                                // no rows adds a null entry.
                                resultList.Add(GetInternalById().Data);
                            }
                        }
                    }
                }

                return new TSelectData<CheckAndPNotesMain>(resultList, Query.qpm, totalCount);
            }
            catch (Exception e)
            {
                return new TSelectData<CheckAndPNotesMain>(ErrorHelper.ErrorCode.UnexpectedServerError, e);
            }
            finally
            {
                if (conn.isAssigned()) conn.Dispose();
            }
        }

        public TResult<CheckAndPNotesMain> GetInternalById()
        {

            CheckAndPNotesMainParam id = GetParam();

            var columnName = "SC_ALB_NO"; 

            switch(id.Tip)
            {
                case JTCekSenType.CekAnaBordrosu:

                    columnName = "SC_ALB_NO";
                    break;

                case JTCekSenType.SenetAnaBordrosu:

                    columnName = "SC_ALB_NO";
                    break;

                case JTCekSenType.CekBankaBordrosu:

                    columnName = "SC_VERB_NO";
                    break;

                case JTCekSenType.SenetBankaBordrosu:

                    columnName = "SC_VERB_NO";
                    break;
            }

            Conn conn = null;
            var batch = new CheckAndPNotesMain();

            try
            {
                conn = GetConnection();
                // A copy without the list's page and filter, so the batch comes back whole.
                var query = Query.Copy();
                query.Reset();
                // Single quotes are doubled, so the number O'N becomes the filter
                // SC_ALB_NO='O''N'.
                query.qpm.Filter = $"{columnName}='{EscapeSql(id.BordroNo)}'";

                // Tip is nullable, and reading .Value on a null Tip throws
                // InvalidOperationException, which the catch reports as UnexpectedServerError.
                using (DataTable dt = conn.ReadDataAsDT(query.GenerateSelectQuery(typeof (CheckAndPNotes), EnumToDbDictionary[id.Tip.Value], true)))
                {
                    if (dt.Rows.Count > 0)
                    {
                        batch.Tip = id.Tip;
                        batch.BordroNo = id.BordroNo;
                        batch.Evraklar = new List<CheckAndPNotes>();
                        foreach (DataRow dr in dt.Rows)
                        {
                            var document = new CheckAndPNotes();
                            document.ToJson(dr);
                            batch.Evraklar.Add(document);
                        }
                        
                        // The result carries the outer Query.qpm, not the reset copy used for this
                        // read.
                        return new TResult<CheckAndPNotesMain>(batch, Query.qpm);
                    }
                    // No rows means no batch: the caller gets null data with IsSuccessful false
                    // rather than an error code.
                    return new TResult<CheckAndPNotesMain>(null, Query.qpm){IsSuccessful = false};
                }
            }
            catch (Exception e)
            {
                return new TResult<CheckAndPNotesMain>(ErrorHelper.ErrorCode.UnexpectedServerError, e);
            }
            finally
            {
                if (conn.isAssigned()) conn.Dispose();
            }
        }

        public TResult<CheckAndPNotesMain> PostInternal()
        {
            CekSenetAna cs = null;
            CekSenet cse = null;

           
            try
            {
                cs = Auth.NKernel.yeniCekSenAna(Auth.NSirket, (CekSenTipi)Data.Tip);

                // When UseTrans is set, the COM object's own transaction support is turned off.
                if (UseTrans)
                    cs.TransactSupport = false;

                //oto numara
                if (!Data.OtoNumaraGetir.isAssigned())
                {
                    // An unset OtoNumaraGetir defaults to true before the header is copied to COM.
                    Data.OtoNumaraGetir = true;
                }

                Data.ToCom(ref cs);

                if(Data.Evraklar.isAssigned())
                {
                    foreach (var item in Data.Evraklar)
                    {
                        // Releases the previous document object before creating the next; on the
                        // first pass cse is still null.
                        DisposeComObject(cse);
                        cse = null;
                        cse = cs.EvrakYeni();
                        item.ToCom(ref cse);
                    }
                }

                //evraklari kaydet
                cs.EvraklariKaydet((CekSenEvrakKaydetmeTip)Data.CekSenEvrakKaydetmeTip);

                // The batch number is read after EvraklariKaydet, from the last document object
                // written.
                var bordroNo = cse.SC_ALB_NO;

                switch (Data.Tip)
                {
                    case JTCekSenType.CekAnaBordrosu:
                        bordroNo = cse.SC_ALB_NO;
                        break;

                    case JTCekSenType.SenetAnaBordrosu:
                        bordroNo = cse.SC_ALB_NO;
                        break;

                    case JTCekSenType.CekBankaBordrosu:
                        bordroNo = cse.SC_VERB_NO;
                        break;

                    case JTCekSenType.SenetBankaBordrosu:
                        bordroNo = cse.SC_VERB_NO;
                        break;
                }

                // GetParam parses this Id when the dto parameter is not a CheckAndPNotesMainParam,
                // so the reload finds the batch just saved.
                Id = Data.Tip + ";" + bordroNo;

                return GetInternalById();
            }
            catch (DorlevelException ne)
            {
                return new TResult<CheckAndPNotesMain>(ErrorHelper.ErrorCode.DorlevelError, ne);
            }
            catch (Exception e)
            {
                return new TResult<CheckAndPNotesMain>(ErrorHelper.ErrorCode.UnexpectedServerError, e);
            }
            finally
            {
                // Both COM objects are released on every path. Earlier document objects were
                // released in the loop; only the last one is still held at this point.
                DisposeComObject(cse);
                DisposeComObject(cs);
            }
        }

        public TResult<CheckAndPNotesMain> PutInternal()
        {
            throw new NotSupportedException();
        }

        public TResult<CheckAndPNotesMain> PatchInternal()
        {
            throw new NotSupportedException();
        }

        public TResult<string> DeleteInternal()
        {
            CheckAndPNotesMainParam checkAndPNotes = GetParam();
            CekSenetAna cs = null;
            

            try
            {
                cs = Auth.NKernel.yeniCekSenAna(Auth.NSirket, (CekSenTipi)checkAndPNotes.Tip);

                if (UseTrans)
                    cs.TransactSupport = false;

                var columnName = "SC_ALB_NO";

                switch (checkAndPNotes.Tip)
                {
                    case JTCekSenType.CekAnaBordrosu:

                        columnName = "SC_ALB_NO";
                        break;

                    case JTCekSenType.SenetAnaBordrosu:

                        columnName = "SC_ALB_NO";
                        break;

                    case JTCekSenType.CekBankaBordrosu:

                        columnName = "SC_VERB_NO";
                        break;

                    case JTCekSenType.SenetBankaBordrosu:

                        columnName = "SC_VERB_NO";
                        break;
                }



                // Positions the COM object by an alternate-key filter on the type's key column,
                // then moves to the first matching record, which kayitSil deletes.
                cs.kayitOku(TOkumaTipi.prwAlternateKey, string.Format("{0}='{1}'", columnName, EscapeSql(checkAndPNotes.BordroNo)));
                cs.kayitOku(TOkumaTipi.prwFirst, "");

                cs.kayitSil();

                // Success returns an empty string as data.
                return new TResult<string>
                {
                    Data = ""
                };
            }
            catch (DorlevelException ne)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.DorlevelError, ne);
            }
            catch (Exception e)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.UnexpectedServerError, e);
            }
            finally
            {
                DisposeComObject(cs);
            }
        }

        /// <summary>
        /// Shared by the single-read and delete paths to resolve the batch type and number.
        /// </summary>
        private CheckAndPNotesMainParam GetParam()
        {
            var param = new CheckAndPNotesMainParam();
            dynamic dto = Params.Get("dto");

            // The exact type must match; an object of any other type, a subclass included, falls
            // through to parsing Id.
            if (dto != null && dto.GetType() == typeof(CheckAndPNotesMainParam))
            {
                param = dto;
            }
            else
            {
                // For example, "SenetAnaBordrosu;7" splits into the type name and the number 7
                // before SetParam reads them.
                param.SetParam(Id.Split(';'));
            }

            return param;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string before the quotes are doubled.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Maps each of the four batch types to its own table.
        /// </summary>
        private static readonly Dictionary<JTCekSenType, string> EnumToDbDictionary = new Dictionary<JTCekSenType, string>
        {{JTCekSenType.CekAnaBordrosu, "TBLMCEK"},{JTCekSenType.SenetAnaBordrosu, "TBLMSEN"},{JTCekSenType.CekBankaBordrosu, "TBLBCEK"},{JTCekSenType.SenetBankaBordrosu, "TBLBSEN"}};
    }
}
