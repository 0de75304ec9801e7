/*
 * Wraps the NetOpenX50 SerbestUSK COM object for a REST layer, with a receipt identified by its
 * UretSon_FisNo. It can list receipts through SQL, optionally replacing each row with the fully
 * loaded receipt, and can read one receipt with its Seri, scrap, MamulFireSeri and line data. It
 * can also prefill a receipt from an isEmriNo, create or update and save a receipt, produce one,
 * and delete one. Each public method creates its own COM object from Auth.NKernel and Auth.NSirket
 * and releases it in finally. Exceptions inside a method's try come back as a DataReadError result
 * rather than being thrown. Save and ReceiptProduce pass lines through DoBeforeSave before Kaydet,
 * then set Id and reload through GetInternalById so the caller gets the stored state.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX50;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Core.DB;
using static NetOpenX.Rest.Utils.UtiliyExtentions;
using NetOpenX.Rest.Utils;
using System.Threading.Tasks;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    /// <summary>
    /// Relies on members inherited from the base class: Auth, Id, Data, Query, Params and UseTrans.
    /// The type argument is the header model that each method fills from, or writes to, the COM
    /// object.
    /// </summary>
    public class SerbestUSKBll : NetOpenX.Rest.Core.Models.BaseBll<FinishedGoodsReceiptWChanges>, NetOpenX.Rest.Core.Models.IBaseBll<FinishedGoodsReceiptWChanges>
    {
        public SerbestUSKBll(NetOpenX.Rest.Core.Models.TaskParams prms) : base(prms) { }
        /// <summary>
        /// Loads the receipt whose number is in Id and removes it with kayitSil. On success it
        /// returns an empty string as Data. Any exception becomes a DataReadError result, even
        /// though the operation is a delete.
        /// </summary>
        public TResult<string> DeleteInternal()
        {
            NetOpenX50.SerbestUSK susk = null;
            try
            {
                susk = Auth.NKernel.yeniSerbestUSK(Auth.NSirket);
                // When UseTrans is set, the COM object's own TransactSupport is switched off
                // before any load or delete.
                if (UseTrans)
                {
                    susk.TransactSupport = false;
                }
                // If the COM object is not assigned, nothing is loaded or deleted, but the method
                // still reaches the success return below.
                if (UtiliyExtentions.isAssigned(susk))
                {
                    susk.FisYukle(Id);
                    susk.kayitSil();
                }
                return new TResult<string>() { Data = "", IsSuccessful = true };
            }
            catch (Exception ex)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                DisposeComObject(susk);
            }
        }
        /// <summary>
        /// Builds the list from SQL rather than the COM object. When the expand level is full, it
        /// then reloads each row through GetInternalByIdX so that lines and detail lists are
        /// filled.
        /// </summary>
        public TSelectData<FinishedGoodsReceiptWChanges> GetInternal()
        {
            List<FinishedGoodsReceiptWChanges> ret = new List<FinishedGoodsReceiptWChanges>();
            Conn cnn = null;
            try
            {
                // The read right is checked before any connection is opened.
                CheckUserAuths(16, 15,TNXHakTipi.Okuma);
                cnn = GetConnection();
                Query.GenerateSelectQuery(typeof(FinishedGoodsReceiptWChanges), "", true);
                int totalCount = 0;
                // The count query and the page query go to the server as one batch separated by a
                // semicolon. Table 0 therefore holds the total count and table 1 holds the page
                // rows.
                using (DataSet ds = cnn.ReadDataAsDS(Query.LastCountQuery + ";" + Query.LastQuery))
                {
                    // The total comes from the first cell of the first table, so it reflects the
                    // whole filtered set and not just this page.
                    totalCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    // With no second table, the result is an empty list that still carries
                    // totalCount.
                    if (ds.Tables.Count > 1)
                    {
                        DataTable dt = ds.Tables[1];
                        FinishedGoodsReceiptWChanges o = null;
                        foreach (DataRow r in dt.Rows)
                        {
                            o = new FinishedGoodsReceiptWChanges();
                            o.ToJson(r);
                            ret.Add(o);
                        }
                        if (Query.qpm.IsExpandLevelFull)
                        {
                            object locker = new object();
                            // Each parallel call to GetInternalByIdX creates and disposes its own
                            // COM object, so the calls share nothing except the ret list.
                            Parallel.ForEach(ret, x =>
                            {
                                var tr = GetInternalByIdX(x.UretSon_FisNo);
                                // A failed or empty reload leaves the flat SQL row in place. For
                                // example, with rows A and B, if A's reload fails, A stays as read
                                // from SQL and only B is replaced.
                                if (UtiliyExtentions.isAssigned(tr) && UtiliyExtentions.isAssigned(tr.Data))
                                {
                                    // The lookup and the replacement run under one lock because
                                    // several parallel iterations can write into ret at once.
                                    lock (locker)
                                    {
                                        // FindIndex returns the first row with that IncKeyNo, so
                                        // rows are matched by key rather than by their position in
                                        // the list.
                                        var idx = ret.FindIndex(i => i.IncKeyNo == x.IncKeyNo);
                                        ret[idx] = tr.Data;
                                    }
                                }
                            });
                        }
                    }
                }
                return new TSelectData<FinishedGoodsReceiptWChanges>(ret, Query.qpm, totalCount);
            }
            catch (Exception ex)
            {
                return new TSelectData<FinishedGoodsReceiptWChanges>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                // The connection may never have been opened if the rights check threw, so it is
                // disposed only when assigned.
                if (UtiliyExtentions.isAssigned(cnn))
                {
                    cnn.Dispose();
                }
            }
        }
        public TResult<FinishedGoodsReceiptWChanges> GetInternalById()
        {
            return GetInternalByIdX(Id);
        }
        /// <summary>
        /// When _id is unassigned, the receipt number falls back to Id. The method loads that
        /// number into a fresh COM object and copies the header, the header-level Seri, the scrap
        /// details, MamulFireSeri and every line with its own serials and scrap details into one
        /// model.
        /// </summary>
        public TResult<FinishedGoodsReceiptWChanges> GetInternalByIdX(string _id = null)
        {
            FinishedGoodsReceiptWChanges ret = new FinishedGoodsReceiptWChanges();
            NetOpenX50.SerbestUSK susk = null;
            try
            {
                susk = Auth.NKernel.yeniSerbestUSK(Auth.NSirket);
                if (UtiliyExtentions.isNotAssigned(_id))
                {
                    _id = Id;
                }
                susk.FisYukle(_id);
                ret.ToJson(susk);
                // AltRecNo is kept only when AltRecKullan is assigned and true. Otherwise it is
                // cleared, so a stale number is not reported.
                if (!(UtiliyExtentions.isAssigned(ret.AltRecKullan) && NetOpenX.Rest.Core.Models.ModelCommon.GetValue(ret.AltRecKullan)))
                {
                    ret.AltRecNo = null;
                }
                // Every list is created even when it is empty, so callers get an empty list rather
                // than null for receipts without entries.
                ret.Seri = new List<ItemSlipLineSeries>();
                if (susk.SeriSayisi > 0)
                {
                    ItemSlipLineSeries d = null;
                    for (int i = 0; i < susk.SeriSayisi; i++)
                    {
                        var item = susk.SeriOku(i);
                        d = new ItemSlipLineSeries();
                        d.ToJson(item);
                        ret.Seri.Add(d);
                    }
                }
                ret.ShrinkageDetailList = new List<ShrinkageDetail>();
                if (susk.FireDetayCount() > 0)
                {
                    ShrinkageDetail d = null;
                    for (int i = 0; i < susk.FireDetayCount(); i++)
                    {
                        var item = susk.FireDetayGetir(i);
                        d = new ShrinkageDetail();
                        d.ToJson(item);
                        ret.ShrinkageDetailList.Add(d);
                    }
                }
                ret.MamulFireSeri = new List<ItemSlipLineSeries>();
                if (susk.MamulFireSeriSayisi > 0)
                {
                    ItemSlipLineSeries d = null;
                    for (int i = 0; i < susk.MamulFireSeriSayisi; i++)
                    {
                        var item = susk.MamulFireSeriOku(i);
                        d = new ItemSlipLineSeries();
                        d.ToJson(item);
                        ret.MamulFireSeri.Add(d);
                    }
                }
                ret.Kalem = new List<FinishedGoodsReceiptWChangesLines>();
                // The line count is read once, because no lines are added or removed while
                // reading.
                var lncnt = susk.KalemCount();
                if (lncnt > 0)
                {
                    FinishedGoodsReceiptWChangesLines line = null;
                    for (int i = 0; i < lncnt; i++)
                    {
                        var item = susk.KalemGetir(i);
                        line = new FinishedGoodsReceiptWChangesLines();
                        line.ToJson(item);

                        line.KalemSeri = new List<ItemSlipLineSeries>();
                        // Serials and scrap details of a line are addressed by the pair (line
                        // index i, entry index j).
                        int cnt = susk.KalemSeriCount(i);
                        if (cnt > 0)
                        {
                            ItemSlipLineSeries d = null;
                            for (int j = 0; j < cnt; j++)
                            {
                                var alt = susk.KalemSeriGetir(i, j);
                                d = new ItemSlipLineSeries();
                                d.ToJson(alt);
                                line.KalemSeri.Add(d);
                            }
                        }

                        line.ShrinkageDetailList = new List<ShrinkageDetail>();
                        cnt = susk.KalemFireDetayCount(i);
                        if (cnt > 0)
                        {
                            ShrinkageDetail d = null;
                            for (int j = 0; j < cnt; j++)
                            {
                                var alt = susk.KalemFireDetayGetir(i, j);
                                d = new ShrinkageDetail();
                                d.ToJson(alt);
                                line.ShrinkageDetailList.Add(d);
                            }
                        }
                        ret.Kalem.Add(line);
                    }
                }
                return new TResult<FinishedGoodsReceiptWChanges>(ret, Query.qpm);
            }
            catch (Exception ex)
            {
                return new TResult<FinishedGoodsReceiptWChanges>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                DisposeComObject(susk);
            }
        }
        /// <summary>
        /// Fills a new COM object from the isEmriNo passed as the "dto" parameter and returns the
        /// result without saving it. Lines and detail lists are not read into the model here.
        /// </summary>
        public TResult<FinishedGoodsReceiptWChanges> GetFromProductionOrder()
        {
            FinishedGoodsReceiptWChanges ret = new FinishedGoodsReceiptWChanges();
            NetOpenX50.SerbestUSK susk = null;
            try
            {
                susk = Auth.NKernel.yeniSerbestUSK(Auth.NSirket);

                var isEmriNo = (string)Params.Get("dto");
                susk.IsEmrindenGetir(isEmriNo);
                ret.ToJson(susk);
                // Aciklama, key, audit, depot and reserve fields are blanked so the returned model
                // carries no identity or stored values into a later Save.
                ret.Aciklama = "";

                // Unlike the read paths, this clears AltRecKullan itself, not AltRecNo, when it is
                // not assigned and true.
                if (!(UtiliyExtentions.isAssigned(ret.AltRecKullan) && NetOpenX.Rest.Core.Models.ModelCommon.GetValue(ret.AltRecKullan)))
                {
                    ret.AltRecKullan = null;
                }
                ret.BAKIYE_DEPO = null;
                ret.C_Yedek1 = "";
                ret.C_Yedek2 = "";
                ret.DepoOnceligi = null;
                ret.DuzeltmeTarihi = null;
                ret.DuzeltmeYapanKul = "";
                ret.FisSeri = "";
                ret.IncKeyNo = null;
                ret.KayitYapanKul = "";
                ret.B_Yedek1 = null;
                ret.B_Yedek2 = null;
                ret.D_Yedek1 = null;
                ret.D_Yedek2 = null;
                ret.F_Yedek1 = null;
                ret.F_Yedek2 = null;
                ret.I_Yedek1 = null;
                ret.I_Yedek2 = null;
                ret.KayitTarihi = null;
                return new TResult<FinishedGoodsReceiptWChanges>(ret, Query.qpm);
            }
            catch (Exception ex)
            {
                return new TResult<FinishedGoodsReceiptWChanges>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                DisposeComObject(susk);
            }
        }

        /// <summary>
        /// Merges the lines from pData into the lines already on pSusk. Matching existing lines are
        /// updated, and their serials and scrap details are replaced. Unmatched input lines are
        /// removed when the conditions below hold. All of pData's new items are then appended.
        /// pIsReceiptExist selects matching by IncKeyNo for a loaded receipt, or by original
        /// position for one built by FisUret.
        /// </summary>
        private void DoBeforeSave(FinishedGoodsReceiptWChanges pData,NetOpenX50.SerbestUSK pSusk,bool pIsReceiptExist,bool pFromSave)
        {
           
            int KalemSay = pSusk.KalemCount();
            // LoadDic must run before the loop, because ItemExists, GetItem, ItemExistsInNewItems
            // and GetNewItems read the lookup it builds.
            pData.LoadDic(pIsReceiptExist);
            int nitem = 0;
            for (int i = 0; i < KalemSay; i++)
            {
                var kalem = pSusk.KalemGetir(i);
                // Positional matching uses nitem, not i, so it counts original lines including any
                // removed earlier in this loop.
                if (pData.ItemExists(pIsReceiptExist ? kalem.IncKeyNo : nitem  ))
                {
                    var item = pData.GetItem(pIsReceiptExist ? kalem.IncKeyNo : nitem );
                    // ToComUpdated takes the line by ref, so the updated values are written onto
                    // the COM line at index i.
                    item.ToComUpdated(ref kalem);
                    // The first serial of the line is removed until none are left, so the request's
                    // list replaces the existing serials rather than being appended to them.
                    while (pSusk.KalemSeriCount(i) > 0)
                    {
                        pSusk.KalemSeriSil(i, 0);
                    }
                    if (UtiliyExtentions.isAssigned(item.KalemSeri))
                    {
                        foreach (var serii in item.KalemSeri)
                        {
                            // A null Miktar or Miktar2 becomes 0. A null SonKulTar becomes
                            // DateTime.MinValue converted to an OLE Automation date.
                            pSusk.KalemSeriEkle(i, serii.Seri1, serii.Seri2, serii.Aciklama1, serii.Aciklama2, serii.Miktar ?? 0, serii.Miktar2 ?? 0, serii.Seri3, serii.Seri4, serii.ACIKLAMA3, serii.Aciklama4, (serii.SonKulTar ?? DateTime.MinValue).ToOADate());
                        }
                    }
                    // Same as the serials: the first scrap detail of the line is removed until none
                    // remain, so the request's scrap list fully replaces the stored one.
                    while (pSusk.KalemFireDetayCount(i) > 0)
                    {
                        pSusk.KalemFireDetaySil(i, 0);
                    }
                    if (UtiliyExtentions.isAssigned(item.ShrinkageDetailList))
                    {
                        foreach (var far in item.ShrinkageDetailList)
                        {
                            pSusk.KalemFireDetayEkle(i, far.FireKodu, far.Miktar ?? 0);
                        }
                    }
                }
                else if (pFromSave || pData.ItemExistsInNewItems(kalem.StokKodu,kalem.YapKod))
                {
                    // Only gcGiris lines are removed. Unmatched lines of the other direction stay
                    // untouched.
                    if(kalem.GC == TGirisCikis.gcGiris) {
                        pSusk.kalemSil(i);
                    i--;
                    KalemSay--;
                    }
                }
                nitem++;
            }
            // New items are appended after the merge, so the removals above cannot hit them.
            foreach (var ni in pData.GetNewItems())
            {
                var kalem = pSusk.YeniKalem(ni.StokKodu);
                ni.ToCom(ref kalem);
                if (ni.KalemSeri.HasItems())
                {
                    foreach (var serii in ni.KalemSeri)
                    {
                        // kalem.Index is the position the COM object gave the appended line.
                        // Serials and scrap details are attached through that index.
                        pSusk.KalemSeriEkle(kalem.Index, serii.Seri1, serii.Seri2, serii.Aciklama1, serii.Aciklama2, serii.Miktar ?? 0, serii.Miktar2 ?? 0, serii.Seri3, serii.Seri4, serii.ACIKLAMA3, serii.Aciklama4, (serii.SonKulTar??DateTime.MinValue).ToOADate());
                    }
                }
                if (ni.ShrinkageDetailList.HasItems())
                {
                    foreach (var far in ni.ShrinkageDetailList)
                    {
                        pSusk.KalemFireDetayEkle(kalem.Index, far.FireKodu, far.Miktar ?? 0);
                    }
                }
            }
        }
        /// <summary>
        /// If Data carries a receipt number that loads, the stored header is kept and only lines
        /// are merged. Header fields, Seri, ShrinkageDetailList and MamulFireSeri in Data are then
        /// not applied. Otherwise a new receipt is built from Data, produced with FisUret, merged
        /// and saved.
        /// </summary>
        public TResult<FinishedGoodsReceiptWChanges> Save()
        {
            NetOpenX50.SerbestUSK susk = null;
            try
            {
                susk = Auth.NKernel.yeniSerbestUSK(Auth.NSirket);
                if (UseTrans)
                {
                    susk.TransactSupport = false;
                }
                bool fisyuklendi = false;
                if (UtiliyExtentions.isAssigned(Data.UretSon_FisNo))
                {
                    // A failed load is swallowed and treated as a new receipt, so an unknown
                    // number leads to creating a receipt.
                    try
                    {
                        susk.FisYukle(Data.UretSon_FisNo);
                        fisyuklendi = true;
                    }
                    catch
                    {
                        fisyuklendi = false;
                    }
                }
                if (!fisyuklendi)
                {
                    Data.ToCom(ref susk);
                    // AltRecNo is written when AltRecKullan is true and a number is given, or when
                    // a number greater than 0 is given on its own. For example, AltRecKullan false
                    // with AltRecNo 5 still sets it.
                    if ((UtiliyExtentions.isAssigned(Data.AltRecKullan) && UtiliyExtentions.isAssigned(Data.AltRecNo) && Data.AltRecKullan == true) || (UtiliyExtentions.isAssigned(Data.AltRecNo) && Data.AltRecNo > 0))
                    {
                        susk.AltRecNo = Data.AltRecNo.Value;
                    }
               
                    // A given FisSeri replaces any receipt number with the value SonFisNumarasi
                    // returns for that series.
                    if (UtiliyExtentions.isAssigned(Data.FisSeri))
                    {
                        susk.UretSon_FisNo = susk.SonFisNumarasi(Data.FisSeri);
                    }
                    if (Data.Seri.HasItems())
                    {
                        foreach (var item in Data.Seri)
                        {
                            susk.SeriEkle(item.Seri1, item.Seri2, item.Aciklama1, item.Aciklama2, item.Miktar ?? 0, item.Miktar2 ?? 0, item.Seri3, item.Seri4, item.ACIKLAMA3, item.Aciklama4, (item.SonKulTar ?? DateTime.MinValue).ToOADate());
                        }
                    }
                    if (Data.ShrinkageDetailList.HasItems())
                    {
                        foreach (var item in Data.ShrinkageDetailList)
                        {
                            susk.FireDetayEkle(item.FireKodu, item.Miktar ?? 0);
                        }
                    }
                    if (Data.MamulFireSeri.HasItems())
                    {
                        foreach (var item in Data.MamulFireSeri)
                        {
                            susk.MamulFireSeriEkle(item.Seri1, item.Seri2, item.Aciklama1, item.Aciklama2, item.Miktar ?? 0, item.Miktar2 ?? 0, item.Seri3, item.Seri4, item.ACIKLAMA3, item.Aciklama4, (item.SonKulTar ?? DateTime.MinValue).ToOADate());
                        }
                    }
                 
                    // FisUret runs after the header and header-level lists are set, and before
                    // DoBeforeSave, so the merge works on the lines it has produced.
                    susk.FisUret();
                }
                // pFromSave is true, so every unmatched gcGiris line is removed from the receipt.
                DoBeforeSave(Data, susk,fisyuklendi,true);
                if (!susk.Kaydet())
                {
                    // A false Kaydet is turned into an exception carrying HataKodu and HataMesaji.
                    // The catch below returns it as a DataReadError result.
                    throw new Exception(susk.HataKodu + " " + susk.HataMesaji);
                }
                // Id takes the number the COM object now holds, so the reload returns the saved
                // receipt with its final number.
                Id = susk.UretSon_FisNo;
                return GetInternalById();
            }
            catch (Exception ex)
            {
                return new TResult<FinishedGoodsReceiptWChanges>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                DisposeComObject(susk);
            }
        }
        /// <summary>
        /// Always builds a new receipt from Data and runs FisUret. It saves only when
        /// KayitlaraGecilsin is true and Kaydet succeeds. In every other case it returns the
        /// receipt as the COM object computed it.
        /// </summary>
        public TResult<FinishedGoodsReceiptWChanges> ReceiptProduce()
        {
            NetOpenX50.SerbestUSK susk = null;
            try
            {
                susk = Auth.NKernel.yeniSerbestUSK(Auth.NSirket);
                if (UseTrans)
                {
                    susk.TransactSupport = false;
                }
                Data.ToCom(ref susk);
                if ((UtiliyExtentions.isAssigned(Data.AltRecKullan) && UtiliyExtentions.isAssigned(Data.AltRecNo) && Data.AltRecKullan == true) || (UtiliyExtentions.isAssigned(Data.AltRecNo) && Data.AltRecNo > 0))
                {
                    susk.AltRecNo = Data.AltRecNo.Value;
                }
               
                if (UtiliyExtentions.isAssigned(Data.FisSeri))
                {
                    susk.UretSon_FisNo = susk.SonFisNumarasi(Data.FisSeri);
                }
                if (Data.Seri.HasItems())
                {
                    foreach (var item in Data.Seri)
                    {
                        susk.SeriEkle(item.Seri1, item.Seri2, item.Aciklama1, item.Aciklama2, item.Miktar ?? 0, item.Miktar2 ?? 0, item.Seri3, item.Seri4, item.ACIKLAMA3, item.Aciklama4, (item.SonKulTar ?? DateTime.MinValue).ToOADate());
                    }
                }
                if (Data.ShrinkageDetailList.HasItems())
                {
                    foreach (var item in Data.ShrinkageDetailList)
                    {
                        susk.FireDetayEkle(item.FireKodu, item.Miktar ?? 0);
                    }
                }
                if (Data.MamulFireSeri.HasItems())
                {
                    foreach (var item in Data.MamulFireSeri)
                    {
                        susk.MamulFireSeriEkle(item.Seri1, item.Seri2, item.Aciklama1, item.Aciklama2, item.Miktar ?? 0, item.Miktar2 ?? 0, item.Seri3, item.Seri4, item.ACIKLAMA3, item.Aciklama4, (item.SonKulTar ?? DateTime.MinValue).ToOADate());
                    }
                }
                bool done = false;
                susk.FisUret();
                if (susk.KayitlaraGecilsin)
                {
                    // Both flags are false, so lines are matched by position, and an unmatched
                    // gcGiris line is removed only when a new item shares its StokKodu and YapKod.
                    DoBeforeSave(Data, susk, false, false);

                    try
                    {
                        if (susk.Kaydet())
                        {
                            done = true;
                        }
                    }
                    catch
                    {
                        done = false;
                    }
                }
                // This branch covers both a failed save and a receipt that KayitlaraGecilsin says
                // is not to be saved. The model is read back from the COM object in the same way
                // as in GetInternalByIdX.
                if (!done || !susk.KayitlaraGecilsin)
                {
                    FinishedGoodsReceiptWChanges ret = new FinishedGoodsReceiptWChanges();
                    ret.ToJson(susk);

                    // AltRecNo is dropped unless AltRecKullan is assigned and true, as in the read
                    // path.
                    if (!(UtiliyExtentions.isAssigned(ret.AltRecKullan) && NetOpenX.Rest.Core.Models.ModelCommon.GetValue(ret.AltRecKullan)))
                    {
                        ret.AltRecNo = null;
                    }

                    ret.Seri = new List<ItemSlipLineSeries>();
                    if (susk.SeriSayisi > 0)
                    {
                        ItemSlipLineSeries d = null;
                        for (int i = 0; i < susk.SeriSayisi; i++)
                        {
                            var item = susk.SeriOku(i);
                            d = new ItemSlipLineSeries();
                            d.ToJson(item);
                            ret.Seri.Add(d);
                        }
                    }
                    ret.ShrinkageDetailList = new List<ShrinkageDetail>();
                    if (susk.FireDetayCount() > 0)
                    {
                        ShrinkageDetail d = null;
                        for (int i = 0; i < susk.FireDetayCount(); i++)
                        {
                            var item = susk.FireDetayGetir(i);
                            d = new ShrinkageDetail();
                            d.ToJson(item);
                            ret.ShrinkageDetailList.Add(d);
                        }
                    }
                    ret.Kalem = new List<FinishedGoodsReceiptWChangesLines>();
                    var lncnt = susk.KalemCount();
                    if (lncnt > 0)
                    {
                        FinishedGoodsReceiptWChangesLines line = null;
                        for (int i = 0; i < lncnt; i++)
                        {
                            var item = susk.KalemGetir(i);
                            line = new FinishedGoodsReceiptWChangesLines();
                            line.ToJson(item);

                            line.KalemSeri = new List<ItemSlipLineSeries>();
                            int cnt = susk.KalemSeriCount(i);
                            if (cnt > 0)
                            {
                                ItemSlipLineSeries d = null;
                                for (int j = 0; j < cnt; j++)
                                {
                                    var alt = susk.KalemSeriGetir(i, j);
                                    d = new ItemSlipLineSeries();
                                    d.ToJson(alt);
                                    line.KalemSeri.Add(d);
                                }
                            }

                            line.ShrinkageDetailList = new List<ShrinkageDetail>();
                            cnt = susk.KalemFireDetayCount(i);
                            if (cnt > 0)
                            {
                                ShrinkageDetail d = null;
                                for (int j = 0; j < cnt; j++)
                                {
                                    var alt = susk.KalemFireDetayGetir(i, j);
                                    d = new ShrinkageDetail();
                                    d.ToJson(alt);
                                    line.ShrinkageDetailList.Add(d);
                                }
                            }
                            ret.Kalem.Add(line);
                        }
                    }
                    // When the flag is false, kayitSil is called on the COM object and the
                    // computed receipt is returned as a successful result.
                    if (!susk.KayitlaraGecilsin)
                    {
                        susk.kayitSil();
                        return new TResult<FinishedGoodsReceiptWChanges>(ret, Query.qpm);
                    }
                    else
                    {
                        // When saving was intended but failed, the computed receipt is returned
                        // with IsSuccessful false. The error code and message come from the
                        // HataKodu and HataMesaji that ToJson copied into ret.
                        return new TResult<FinishedGoodsReceiptWChanges>(ret, Query.qpm) { IsSuccessful = false, ErrorCode = ret.HataKodu.ToString(), ErrorDesc = ret.HataMesaji };
                    }
                }
                else
                {
                    // After a successful save, the receipt is reloaded by its number so the result
                    // matches the stored data.
                    Id = susk.UretSon_FisNo;
                    return GetInternalById();
                }
            }
            catch (Exception ex)
            {
                return new TResult<FinishedGoodsReceiptWChanges>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                DisposeComObject(susk);
            }
        }
    }
}
