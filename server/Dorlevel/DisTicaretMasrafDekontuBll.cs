/*
 * Serves foreign-trade expense vouchers held by the NetOpenX kernel, with list, single-record,
 * save, replace and delete operations. Listing runs a count query and a page query in one batch,
 * then reopens each listed voucher through the kernel by its number. Single reads and saves go
 * through the same mapper, which copies header, lines and, on request, distribution documents into
 * the model. Saving builds a voucher on a kernel object from Data, writes it, stores
 * "type;number;flag" in Id and returns the record read back through GetInternalById. Each kernel
 * object these methods obtain is passed to DisposeComObject in a finally block.
 */
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    public class DisTicaretMasrafDekontuBll : BaseBll<Model.NetOpenX.ForeignTradeExpenseStatement>, IBaseBll<Model.NetOpenX.ForeignTradeExpenseStatement>
    {
        public DisTicaretMasrafDekontuBll(TaskParams prms) : base(prms) { }

        /// <summary>
        /// Reads the foreign-trade type from the "dto" parameter, so a missing type makes .Value
        /// throw and the catch returns the error result. The database is used only for the page's
        /// row set and total count; each row's data comes from the kernel voucher, not from the
        /// row.
        /// </summary>
        public TSelectData<Model.NetOpenX.ForeignTradeExpenseStatement> GetInternal()
        {
            Conn con = null;

            try
            {
                JTDisTicTip? disTicTip = Params.Get("dto");
                // Checks the user's right for the requested type before any query runs, so an
                // unauthorised call never touches the database.
                CheckUserAuthsDisTic(disTicTip.Value);
                var items = new List<Model.NetOpenX.ForeignTradeExpenseStatement>();
                con = GetConnection();

                // For any type other than Ihracat or Alis, GetTipWhereConditions returns an empty
                // string.
                Query.qpm.FilterAppendCondition(GetTipWhereConditions(disTicTip));

                Query.GenerateSelectQuery(typeof(Model.NetOpenX.ForeignTradeExpenseStatement), "");
                int totalRowCount;
                // The two statements run as one batch, so table 0 holds the total count and table
                // 1, when present, holds the page rows.
                using (DataSet prDs = con.ReadDataAsDS(Query.LastCountQuery + ";" + Query.LastQuery))
                {
                    // The total is the first column of the first row of the count result.
                    totalRowCount = Convert.ToInt32(prDs.Tables[0].Rows[0][0]);
                    // With only the count table returned, no voucher is read and the result
                    // carries an empty list with the total.
                    if (prDs.Tables.Count > 1)
                    {
                        DataTable dt = prDs.Tables[1];

                        // One Disticaret object serves the whole page, while each row gets its own
                        // voucher object, released before the next row.
                        NetOpenX50.Disticaret disticaret = null;
                        try
                        {
                            disticaret = Auth.NKernel.yeniDisTicaret(Auth.NSirket);
                            foreach (DataRow dr in dt.Rows)
                            {
                                var detay = new Model.NetOpenX.ForeignTradeExpenseStatement();
                                // The row is mapped only to obtain DekontNo, which the kernel read
                                // below uses.
                                detay.ToJson(dr);
                                NetOpenX50.DisTicMasrafDekont disTicMasrafDekont = null;
                                try
                                {
                                    disTicMasrafDekont = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)disTicTip.Value);
                                    // A full expand level also loads the distribution documents of
                                    // each line. Items keep the page order of the query.
                                    var foreignTradeExpenseStatement = GetForeignTradeExpenseStatementInternal(disTicMasrafDekont, disTicTip.Value, detay.DekontNo.Value, Query.qpm.IsExpandLevelFull);
                                    items.Add(foreignTradeExpenseStatement);
                                }
                                finally
                                {
                                    DisposeComObject(disTicMasrafDekont);
                                }
                            }

                        }
                        finally
                        {
                            DisposeComObject(disticaret);
                        }
                    }
                }

                return new TSelectData<Model.NetOpenX.ForeignTradeExpenseStatement>(items, Query.qpm, totalRowCount);
            }
            catch (Exception ex)
            {
                // Any failure, including a failed authorisation check or kernel read, is returned
                // as an error result with this code instead of being thrown.
                return new TSelectData<Model.NetOpenX.ForeignTradeExpenseStatement>(ErrorHelper.ErrorCode.Index_Dongu_Prg_Fonksiyonu, ex);
            }

            finally
            {
                // The connection is assigned only if GetConnection was reached, so it is disposed
                // only then.
                if (UtiliyExtentions.isAssigned(con))
                    con.Dispose();
            }
        }

        /// <summary>
        /// Takes the key from the "dto" parameter, either as the typed object or converted to it.
        /// Without that parameter the key comes from Id split on ';', in the same
        /// "type;number;flag" form PostInternal writes.
        /// </summary>
        public TResult<Model.NetOpenX.ForeignTradeExpenseStatement> GetInternalById()
        {
            var param = new ForeignTradeExpenseStatementParam();
            var prms = Params.Get("dto");
            if (prms != null)
                param = prms as ForeignTradeExpenseStatementParam ?? prms.ToObject<ForeignTradeExpenseStatementParam>();
            else
                param.SetParam(Id.Split(';'));

            NetOpenX50.Disticaret disticaret = null;
            NetOpenX50.DisTicMasrafDekont disTicMasrafDekont = null;
            try
            {
                disticaret = Auth.NKernel.yeniDisTicaret(Auth.NSirket);
                disTicMasrafDekont = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)param.DisTicTip);

                // The third key part decides whether distribution documents are loaded.
                return new TResult<Model.NetOpenX.ForeignTradeExpenseStatement>(GetForeignTradeExpenseStatementInternal(disTicMasrafDekont, param.DisTicTip, param.DekontNo, param.MasrafDagitimDetayDahil));
            }
            catch (Exception ex)
            {
                return new TResult<Model.NetOpenX.ForeignTradeExpenseStatement>(ErrorHelper.ErrorCode.Dorlevel_ForeignTradeExpenseStatement_Kayit_Hata, ex);
            }

            finally
            {
                DisposeComObject(disTicMasrafDekont);
                DisposeComObject(disticaret);
            }
        }



        /// <summary>
        /// Loads voucher dekontNo into the given kernel object and maps it, with its lines in
        /// kernel index order, into a new model. The caller owns masrafDekontNox and releases it;
        /// this method releases only the line, distribution and document objects it takes.
        /// </summary>
        private Model.NetOpenX.ForeignTradeExpenseStatement GetForeignTradeExpenseStatementInternal(NetOpenX50.DisTicMasrafDekont masrafDekontNox, JTDisTicTip disTicTip, int dekontNo, bool masrafDagitimDahil)
        {
            masrafDekontNox.DekontOku(dekontNo);
            var masrafDekontOdm = new Model.NetOpenX.ForeignTradeExpenseStatement();

            // The type is set from the caller's value, because the kernel voucher is opened per
            // type.
            masrafDekontOdm.DisTicTip = disTicTip;
            masrafDekontOdm.ToJson(masrafDekontNox);
            masrafDekontOdm.MasrafKalems = new List<Model.NetOpenX.ForeignTradeExpenseStatementItem>();
            // MasrafKalemAdedi is read on each pass; lines are fetched by zero-based index, so a
            // voucher with 3 lines reads indices 0, 1 and 2.
            for (var kalemNo = 0; kalemNo < masrafDekontNox.MasrafKalemAdedi; kalemNo++)
            {
                NetOpenX50.DisTicMasrafDekontKalem masrafKalemNox = null;
                try
                {
                    masrafKalemNox = masrafDekontNox.get_MasrafKalem(kalemNo);
                    var masrafKalemOdm = new Model.NetOpenX.ForeignTradeExpenseStatementItem();
                    // Every mapped line gets a distribution object, so lines without distribution
                    // data still carry an empty one.
                    masrafKalemOdm.MasrafDagitim = new Model.NetOpenX.ForeignTradeStatementDistribution();

                    // Documents are read only when asked for and when the line has both an
                    // EXPORTREFNO and a distribution object; otherwise only the line's own fields
                    // are mapped.
                    if (masrafDagitimDahil && masrafKalemNox.EXPORTREFNO.isAssigned() && masrafKalemNox.MasrafDagitim.isAssigned())
                    {
                        NetOpenX50.DisTicDekMasrafDagitim masrafDagitimNox = null;
                        try
                        {
                            masrafDagitimNox = masrafKalemNox.MasrafDagitim;
                            // BelgeleriGetir runs first so the document count and indexes below
                            // reflect the loaded documents.
                            masrafDagitimNox.BelgeleriGetir();

                            masrafKalemOdm.ToJson(masrafKalemNox);
                            masrafKalemOdm.MasrafDagitim.MasrafDagitimBelges = new List<Model.NetOpenX.ForeignTradeStatementDistributionDocument>();
                            for (var belgeNo = 0; belgeNo < masrafDagitimNox.MasrafDagitimBelgeAdedi; belgeNo++)
                            {
                                NetOpenX50.DisTicDekMasrafDagitimBelge masrafDagitimBelgeNox = null;
                                try
                                {
                                    masrafDagitimBelgeNox = masrafDagitimNox.get_MasrafDagitimBelge(belgeNo);
                                    var masrafDagitimBelgeOdm = new Model.NetOpenX.ForeignTradeStatementDistributionDocument();

                                    masrafDagitimBelgeOdm.ToJson(masrafDagitimBelgeNox);
                                    masrafKalemOdm.MasrafDagitim.MasrafDagitimBelges.Add(masrafDagitimBelgeOdm);
                                }
                                finally
                                {
                                    DisposeComObject(masrafDagitimBelgeNox);
                                }
                            }
                        }
                        finally
                        {
                            DisposeComObject(masrafDagitimNox);
                        }
                    }
                    else
                        masrafKalemOdm.ToJson(masrafKalemNox);

                    masrafDekontOdm.MasrafKalems.Add(masrafKalemOdm);
                }
                finally
                {
                    DisposeComObject(masrafKalemNox);
                }
            }
            return masrafDekontOdm;
        }


        /// <summary>
        /// Builds one voucher from Data on a kernel object and writes it. The header goes on first,
        /// then each line, then, for purchase vouchers, each line's distribution.
        /// </summary>
        public TResult<Model.NetOpenX.ForeignTradeExpenseStatement> PostInternal()
        {
            NetOpenX50.Disticaret disticaret = null;
            NetOpenX50.DisTicMasrafDekont masrafDekontNox = null;
            NetOpenX50.DisTicMasrafDekont eskiDekontNox = null;
            try
            {
                // Becomes true when any line carries a distribution. It is passed on in Id, so the
                // read-back includes distribution documents only then.
                var masrafDagitimDahil = false;

                disticaret = Auth.NKernel.yeniDisTicaret(Auth.NSirket);
                masrafDekontNox = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)Data.DisTicTip);
                // A missing or zero number means a new voucher, so the kernel assigns the next
                // number. Any other number means replace: the stored voucher is deleted once the
                // new one is built, and the new one is saved in its place.
                if (Data.DekontNo.isNotAssigned() || Data.DekontNo == 0)
                    Data.DekontNo = masrafDekontNox.YeniDekontNo();
                else
                {
                    // The stored voucher is kept for the delete, and a fresh voucher object is taken
                    // so the rebuilt record starts empty. If reading fails, for example because the
                    // number does not exist yet, the failed object is dropped. Saving then goes
                    // ahead as an insert under the requested number.
                    try
                    {
                        masrafDekontNox.DekontOku(Data.DekontNo.Value);
                        eskiDekontNox = masrafDekontNox;
                        masrafDekontNox = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)Data.DisTicTip);
                    }
                    catch (Exception)
                    {
                        DisposeComObject(masrafDekontNox);
                        masrafDekontNox = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)Data.DisTicTip);
                    }
                }

                // The header is copied onto whichever voucher object survived the branch above, so
                // it always starts empty.
                Data.ToCom(ref masrafDekontNox);
                foreach (var masrafKalem in Data.MasrafKalems)
                {
                    NetOpenX50.DisTicMasrafDekontKalem masrafKalemNox = null;
                    try
                    {
                        // YeniMasraf creates a line on the voucher, and the input line's fields
                        // are copied onto it.
                        masrafKalemNox = masrafDekontNox.YeniMasraf();
                        masrafKalem.ToCom(ref masrafKalemNox);
                        // Distribution is applied only for purchase (Alis) vouchers whose input
                        // line carries a distribution; for other types it is ignored.
                        if (Data.DisTicTip == JTDisTicTip.Alis && masrafKalem.MasrafDagitim.isAssigned())
                        {
                            masrafDagitimDahil = true;
                            NetOpenX50.DisTicDekMasrafDagitim masrafDagitimNox = null;
                            try
                            {
                                masrafDagitimNox = masrafKalemNox.MasrafDagitim;
                                // The documents are loaded before the input distribution is
                                // applied, so its values go onto a populated object.
                                masrafDagitimNox.BelgeleriGetir();
                                masrafKalem.MasrafDagitim.ToCom(ref masrafDagitimNox);
                                for (var belgeNo = 0; belgeNo < masrafDagitimNox.MasrafDagitimBelgeAdedi; belgeNo++)
                                {
                                    NetOpenX50.DisTicDekMasrafDagitimBelge masrafDagitimBelgeNox = null;
                                    try
                                    {
                                        masrafDagitimBelgeNox = masrafDagitimNox.get_MasrafDagitimBelge(belgeNo);
                                        // Kernel documents are matched to input by BelgeNo and
                                        // KalemSira. Kernel documents without a match keep their
                                        // loaded values, and input documents with no kernel
                                        // counterpart are ignored.
                                        var masrafDagitimBelge = masrafKalem.MasrafDagitim.MasrafDagitimBelges.FirstOrDefault(x => x.BelgeNo == masrafDagitimBelgeNox.BelgeNo && x.KalemSira == masrafDagitimBelgeNox.KalemSira);
                                        if (masrafDagitimBelge.isAssigned())
                                            masrafDagitimBelge.ToCom(ref masrafDagitimBelgeNox);
                                    }
                                    finally
                                    {
                                        DisposeComObject(masrafDagitimBelgeNox);
                                    }
                                }
                                // Recalculation runs after every document has its input values, so
                                // the computed split reflects them.
                                masrafDagitimNox.DagitimHesapla();
                            }
                            finally
                            {
                                DisposeComObject(masrafDagitimNox);
                            }
                        }
                    }
                    finally
                    {
                        DisposeComObject(masrafKalemNox);
                    }
                }
                // The record is written only after every line and distribution has been built on
                // the voucher object; a replaced voucher is deleted only then.
                if (eskiDekontNox.isAssigned())
                    eskiDekontNox.kayitSil();
                // kayitYeni writes the voucher. Under the new-voucher path the number is the one
                // taken from YeniDekontNo.
                masrafDekontNox.kayitYeni();

                // The enum's name is used as the type part. Voucher 42 of type Alis with a
                // distribution line gives "Alis;42;True", which GetInternalById reads when no
                // "dto" parameter is present.
                Id = Data.DisTicTip.ToString() + ";" + masrafDekontNox.DekontNo + ";" + masrafDagitimDahil.ToString();
                // Returning the stored record lets the caller see values the kernel filled in,
                // such as the number and computed distribution.
                return GetInternalById();
            }
            catch (Exception ex)
            {
                // A failure at any step, including the final read-back, is returned with the save
                // error code.
                return new TResult<Model.NetOpenX.ForeignTradeExpenseStatement>(ErrorHelper.ErrorCode.Dorlevel_ForeignTradeExpenseStatement_Kayit_Hata, ex);
            }
            finally
            {
                DisposeComObject(disticaret);
                DisposeComObject(eskiDekontNox);
                DisposeComObject(masrafDekontNox);
            }
        }

        /// <summary>
        /// Takes the key from the "dto" parameter only when it is exactly
        /// ForeignTradeExpenseStatementParam, otherwise from Id. The key's type and number
        /// overwrite Data, so PostInternal replaces that voucher; a zero number still takes the
        /// new-voucher path.
        /// </summary>
        public TResult<Model.NetOpenX.ForeignTradeExpenseStatement> PutInternal()
        {
            var param = new ForeignTradeExpenseStatementParam();
            var prms = Params.Get("dto");
            if (prms != null && prms.GetType() == typeof(ForeignTradeExpenseStatementParam))
                param = prms;
            else
                param.SetParam(Id.Split(';'));

            Data.DisTicTip = param.DisTicTip;
            Data.DekontNo = param.DekontNo;

            return PostInternal();
        }

        /// <summary>
        /// Opens the voucher by type and number and deletes it; the key is resolved as in
        /// GetInternalById. A number that cannot be read fails before kayitSil and returns the
        /// delete error code.
        /// </summary>
        public TResult<string> DeleteInternal()
        {
            var param = new ForeignTradeExpenseStatementParam();
            var prms = Params.Get("dto");
            if (prms != null)
                param = prms as ForeignTradeExpenseStatementParam ?? prms.ToObject<ForeignTradeExpenseStatementParam>();
            else
                param.SetParam(Id.Split(';'));

            NetOpenX50.Disticaret disticaret = null;
            NetOpenX50.DisTicMasrafDekont masrafDekontNox = null;
            try
            {
                disticaret = Auth.NKernel.yeniDisTicaret(Auth.NSirket);
                masrafDekontNox = disticaret.YeniMasrafDekont((NetOpenX50.DisTicTipi)param.DisTicTip);
                masrafDekontNox.DekontOku(param.DekontNo);
                masrafDekontNox.kayitSil();
                // Success carries an empty string as data.
                return new TResult<string> { Data = "" };
            }
            catch (Exception ex)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.Kayit_Silme_Hata, ex);
            }

            finally
            {
                DisposeComObject(disticaret);
                DisposeComObject(masrafDekontNox);
            }
        }

        /// <summary>
        /// Both supported types require the EKRAN_DEGISTIRME right with their own numeric
        /// arguments, even for reads. Any other type passes without a check.
        /// </summary>
        private void CheckUserAuthsDisTic(JTDisTicTip tip)
        {
            switch (tip)
            {
                case JTDisTicTip.Ihracat: CheckUserAuths(48, 11, NetOpenX50.TNXHakTipi.EKRAN_DEGISTIRME); break;
                case JTDisTicTip.Alis: CheckUserAuths(48, 32, NetOpenX50.TNXHakTipi.EKRAN_DEGISTIRME); break;
            }
        }

        /// <summary>
        /// Maps the type to the DIS_TIC_TIPI column value, Ihracat to 0 and Alis to 1, so listings
        /// show only vouchers of the requested type.
        /// </summary>
        private string GetTipWhereConditions(JTDisTicTip? tip)
        {
            var qryFilterWhere = "";
            switch (tip)
            {
                case JTDisTicTip.Ihracat: qryFilterWhere = "DIS_TIC_TIPI=0"; break;
                case JTDisTicTip.Alis: qryFilterWhere = "DIS_TIC_TIPI=1"; break;
            }
            return qryFilterWhere;
        }
    }
}
