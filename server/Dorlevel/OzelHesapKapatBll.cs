/*
 * Builds, cancels and saves a manual settlement through the OzelHesKapat COM object and copies its
 * results back into a ManualSettlement DTO. Each internal method reads its DTO from Params under
 * the key "dto" and gets a prepared object from PreparationManualSettlement. It then marks the
 * rows selected in the DTO, runs the COM operation, and copies the header and the Borc, Alacak and
 * Kapanan lists into the result. Each call creates its own COM object and releases it in a finally
 * block. Failures are returned inside a TResult instead of being thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Utils;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using static NetOpenX.Rest.Core.Helper.ErrorHelper;

namespace NetOpenX.Rest.Dorlevel
{
    public class OzelHesapKapatBll : BaseBll<ManualSettlement>, IBaseBll<ManualSettlement>
    {
        public OzelHesapKapatBll(TaskParams prms) : base(prms) { }

        /// <summary>
        /// Returns a prepared OzelHesKapat that the caller owns and must release with
        /// DisposeComObject. The cancel and save DTOs are passed in here as well, so their filter
        /// lists feed the same preparation. The filters are added after ToCom and before Hazirla. A
        /// list that fails isAssigned is skipped, and duplicate entries are passed on as given.
        /// </summary>
        public OzelHesKapat PreparationManualSettlement(ManualSettlementPrepareParam tmpManualSettlementPrepareParam)
        {
            // A new object is created for the company in Auth.NSirket on every call, so no COM
            // state carries over between requests.
            var oManualSettlementDetail = Auth.NKernel.yeniOzelHesKapat(Auth.NSirket);
            // An object that fails while being prepared is released here, since the caller
            // never receives it.
            try
            {
                // ToCom receives the variable by ref, so whatever instance it leaves there is the
                // one that gets filtered, prepared, returned or released.
                tmpManualSettlementPrepareParam.ToCom(ref oManualSettlementDetail);
                if (tmpManualSettlementPrepareParam.DovizTipiListesi.isAssigned())
                    foreach (var item in tmpManualSettlementPrepareParam.DovizTipiListesi)
                        oManualSettlementDetail.DovizTipiEkle(item);
                if (tmpManualSettlementPrepareParam.ProjeKoduListesi.isAssigned())
                    foreach (var item in tmpManualSettlementPrepareParam.ProjeKoduListesi)
                        oManualSettlementDetail.ProjeKoduEkle(item);
                if (tmpManualSettlementPrepareParam.PlasiyerKoduListesi.isAssigned())
                    foreach (var item in tmpManualSettlementPrepareParam.PlasiyerKoduListesi)
                        oManualSettlementDetail.PlasiyerKoduEkle(item);
                // Hazirla runs last so that the lists the callers read are built with every filter
                // added above.
                oManualSettlementDetail.Hazirla();
                return oManualSettlementDetail;
            }
            catch
            {
                DisposeComObject(oManualSettlementDetail);
                throw;
            }
        }

        #region [ INTERNALS ]
        /// <summary>
        /// Cancels selected closings. Kapanan rows in the DTO whose Secim is true are matched to
        /// the prepared object's Kapanan rows by both A_SIRA and B_SIRA. Rows whose Secim is null
        /// or false are ignored.
        /// </summary>
        public TResult<ManualSettlement> CancelManualSettlementInternal()
        {
            ManualSettlementCancelParam tmpManualSettlementCancelParam = Params.Get("dto");

            var tmpManualSettlement = new ManualSettlement();
            // Declared outside the try so the finally block can release it. It stays null if
            // preparation throws, and in that case PreparationManualSettlement has already
            // released its own object.
            OzelHesKapat oManualSettlementDetail = null;
            try
            {
                oManualSettlementDetail = PreparationManualSettlement(tmpManualSettlementCancelParam);
                // The outer loop runs over the selected DTO rows and the inner loop scans the
                // whole COM list. With 2 selected rows and a Kapanan count of 5, that is 10 item
                // reads. There is no break, so every COM row whose pair matches is marked.
                foreach (var item in tmpManualSettlementCancelParam.KapananListesi.Where(x => x.Secim.HasValue && x.Secim.Value).ToList())
                {
                    // The count is read once into ic and is not reread on each pass.
                    for (int i = 0, ic = oManualSettlementDetail.KapananListCount; i < ic; i++)
                    {
                        var oKapananItem = oManualSettlementDetail.KapananListItem(i);
                        if (oKapananItem.A_SIRA == item.A_SIRA && oKapananItem.B_SIRA == item.B_SIRA)
                        {
                            oKapananItem.Secim = true;
                        }
                    }
                }
                // OzelHesapIptal acts on the rows marked above. Hazirla is then called again, so
                // the lists copied below are read after a fresh preparation.
                oManualSettlementDetail.OzelHesapIptal();
                oManualSettlementDetail.Hazirla();
                // Header fields are copied first. Each list property is assigned only when its
                // count is above zero, so an empty COM list leaves the DTO property at its default
                // instead of an empty list.
                tmpManualSettlement.ToJson(oManualSettlementDetail);
                var borcCount = oManualSettlementDetail.BorcListCount;
                if (borcCount > 0)
                    tmpManualSettlement.BorcListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < borcCount; i++)
                {
                    var oBorcItem = oManualSettlementDetail.BorcListItem(i);
                    // Each COM row is copied into a new DTO in index order, so the result keeps
                    // the COM list order.
                    ManualSettlementARPsTra tmpBorcItem = new ManualSettlementARPsTra();
                    tmpBorcItem.ToJson(oBorcItem);
                    tmpManualSettlement.BorcListesi.Add(tmpBorcItem);
                }
                var alacakCount = oManualSettlementDetail.AlacakListCount;
                if (alacakCount > 0)
                    tmpManualSettlement.AlacakListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < alacakCount; i++)
                {
                    var oAlacakItem = oManualSettlementDetail.AlacakListItem(i);
                    ManualSettlementARPsTra tmpAlacakItem = new ManualSettlementARPsTra();
                    tmpAlacakItem.ToJson(oAlacakItem);
                    tmpManualSettlement.AlacakListesi.Add(tmpAlacakItem);
                }
                var kapananCount = oManualSettlementDetail.KapananListCount;
                if (kapananCount > 0)
                    tmpManualSettlement.KapananListesi = new System.Collections.Generic.List<ManualSettlementItem>();
                for (int i = 0; i < kapananCount; i++)
                {
                    var oKapananItem = oManualSettlementDetail.KapananListItem(i);
                    ManualSettlementItem tmpKapananItem = new ManualSettlementItem();
                    tmpKapananItem.ToJson(oKapananItem);
                    tmpManualSettlement.KapananListesi.Add(tmpKapananItem);
                }
                // Success carries only Data. The error fields are left at the TResult defaults.
                return new TResult<ManualSettlement>
                {
                    Data = tmpManualSettlement
                };

            }
            catch (Exception ex)
            {
                // Any failure, whether in preparing, marking, cancelling or reading results, is
                // returned as a NotImplemented result with the exception and is not rethrown.
                return new TResult<ManualSettlement>(ErrorCode.NotImplemented, ex);
            }
            finally
            {
                // Runs after the returned result has been built, so the DTO is already filled
                // before the COM object is released.
                if (oManualSettlementDetail.isAssigned())
                    DisposeComObject(oManualSettlementDetail);
            }
        }

        /// <summary>
        /// Preparation only: no rows are marked and no closing or cancellation runs. The result
        /// shows the lists exactly as Hazirla built them for the given filters, which is what a
        /// client would pick Secim rows from.
        /// </summary>
        public TResult<ManualSettlement> PrepareManualSettlementInternal()
        {
            ManualSettlementPrepareParam tmpManualSettlementPrepareParam = Params.Get("dto");

            var tmpManualSettlement = new ManualSettlement();
            OzelHesKapat oManualSettlementDetail = null;
            try
            {
                oManualSettlementDetail = PreparationManualSettlement(tmpManualSettlementPrepareParam);
                tmpManualSettlement.ToJson(oManualSettlementDetail);
                var borcCount = oManualSettlementDetail.BorcListCount;
                if (borcCount > 0)
                    tmpManualSettlement.BorcListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < borcCount; i++)
                {
                    var oBorcItem = oManualSettlementDetail.BorcListItem(i);
                    ManualSettlementARPsTra tmpBorcItem = new ManualSettlementARPsTra();
                    tmpBorcItem.ToJson(oBorcItem);
                    tmpManualSettlement.BorcListesi.Add(tmpBorcItem);
                }
                var alacakCount = oManualSettlementDetail.AlacakListCount;
                if (alacakCount > 0)
                    tmpManualSettlement.AlacakListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < alacakCount; i++)
                {
                    var oAlacakItem = oManualSettlementDetail.AlacakListItem(i);
                    ManualSettlementARPsTra tmpAlacakItem = new ManualSettlementARPsTra();
                    tmpAlacakItem.ToJson(oAlacakItem);
                    tmpManualSettlement.AlacakListesi.Add(tmpAlacakItem);
                }
                var kapananCount = oManualSettlementDetail.KapananListCount;
                if (kapananCount > 0)
                    tmpManualSettlement.KapananListesi = new System.Collections.Generic.List<ManualSettlementItem>();
                for (int i = 0; i < kapananCount; i++)
                {
                    var oKapananItem = oManualSettlementDetail.KapananListItem(i);
                    ManualSettlementItem tmpKapananItem = new ManualSettlementItem();
                    tmpKapananItem.ToJson(oKapananItem);
                    tmpManualSettlement.KapananListesi.Add(tmpKapananItem);
                }
                return new TResult<ManualSettlement>
                {
                    Data = tmpManualSettlement
                };

            }
            catch (Exception ex)
            {
                // Same handling as the cancel path: the exception is wrapped with NotImplemented
                // and not rethrown.
                return new TResult<ManualSettlement>(ErrorCode.NotImplemented, ex);
            }
            finally
            {
                // The object is released here on both the success and the failure path.
                if (oManualSettlementDetail.isAssigned())
                    DisposeComObject(oManualSettlementDetail);
            }
        }

        /// <summary>
        /// Closes selected open items. Borc and Alacak rows in the DTO with Secim true are matched
        /// to COM rows by Sira alone and marked before OzelHesapKapat runs.
        /// </summary>
        public TResult<ManualSettlement> SaveManualSettlementInternal()
        {
            ManualSettlementSaveParam tmpManualSettlementSaveParam = Params.Get("dto");

            var tmpManualSettlement = new ManualSettlement();
            OzelHesKapat oManualSettlementDetail = null;
            try
            {
                oManualSettlementDetail = PreparationManualSettlement(tmpManualSettlementSaveParam);
                // With 3 selected Borc rows and a COM Borc count of 4, the scan reads 12 items. A
                // DTO Sira that matches no COM row is skipped without error.
                foreach (var item in tmpManualSettlementSaveParam.BorcListesi.Where(x => x.Secim.HasValue && x.Secim.Value).ToList())
                {
                    for (int i = 0, ic = oManualSettlementDetail.BorcListCount; i < ic; i++)
                    {
                        var oBorcItem = oManualSettlementDetail.BorcListItem(i);
                        if (oBorcItem.Sira == item.Sira)
                        {
                            oBorcItem.Secim = true;
                        }
                    }
                }
                // The Alacak side is marked the same way after Borc, so both sides are marked
                // before the closing call.
                foreach (var item in tmpManualSettlementSaveParam.AlacakListesi.Where(x => x.Secim.HasValue && x.Secim.Value).ToList())
                {
                    for (int i = 0, ic = oManualSettlementDetail.AlacakListCount; i < ic; i++)
                    {
                        var oAlacakItem = oManualSettlementDetail.AlacakListItem(i);
                        if (oAlacakItem.Sira == item.Sira)
                        {
                            oAlacakItem.Secim = true;
                        }
                    }
                }
                //Oluşturulacak Hareket Detayı Bilgileri
                //KapatilacakBorcTutari   double    Borç Açık Hesap Bakiyesini Kapatmak İçin Kullanılacaktır
                //c#.Net de numerik alanlar Com da ki double alan karşılığı
                //KapatilacakAlacakTutari   double    Alacak Açık Hesap Bakiyesini Kapatmak İçin Kullanılacaktır
                //c#.Net de numerik alanlar Com da ki double alan karşılığı
                oManualSettlementDetail.OzelHesapKapat(tmpManualSettlementSaveParam.KapatilacakBorcTutari, tmpManualSettlementSaveParam.KapatilacakAlacakTutari);
                // There is no Hazirla call after OzelHesapKapat here, unlike the cancel path. The
                // lists read below are whatever the object holds right after closing.
                tmpManualSettlement.ToJson(oManualSettlementDetail);
                var borcCount = oManualSettlementDetail.BorcListCount;
                if (borcCount > 0)
                    tmpManualSettlement.BorcListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < borcCount; i++)
                {
                    var oBorcItem = oManualSettlementDetail.BorcListItem(i);
                    ManualSettlementARPsTra tmpBorcItem = new ManualSettlementARPsTra();
                    tmpBorcItem.ToJson(oBorcItem);
                    tmpManualSettlement.BorcListesi.Add(tmpBorcItem);
                }
                var alacakCount = oManualSettlementDetail.AlacakListCount;
                if (alacakCount > 0)
                    tmpManualSettlement.AlacakListesi = new System.Collections.Generic.List<ManualSettlementARPsTra>();
                for (int i = 0; i < alacakCount; i++)
                {
                    var oAlacakItem = oManualSettlementDetail.AlacakListItem(i);
                    ManualSettlementARPsTra tmpAlacakItem = new ManualSettlementARPsTra();
                    tmpAlacakItem.ToJson(oAlacakItem);
                    tmpManualSettlement.AlacakListesi.Add(tmpAlacakItem);
                }
                var kapananCount = oManualSettlementDetail.KapananListCount;
                if (kapananCount > 0)
                    tmpManualSettlement.KapananListesi = new System.Collections.Generic.List<ManualSettlementItem>();
                for (int i = 0; i < kapananCount; i++)
                {
                    var oKapananItem = oManualSettlementDetail.KapananListItem(i);
                    ManualSettlementItem tmpKapananItem = new ManualSettlementItem();
                    tmpKapananItem.ToJson(oKapananItem);
                    tmpManualSettlement.KapananListesi.Add(tmpKapananItem);
                }
                return new TResult<ManualSettlement>
                {
                    Data = tmpManualSettlement
                };
            }
            catch (Exception ex)
            {
                // A failure at any step, including the closing call, comes back as a
                // NotImplemented result carrying the exception.
                return new TResult<ManualSettlement>(ErrorCode.NotImplemented, ex);
            }
            finally
            {
                // Released here whether the closing succeeded or not. The returned DTO holds
                // copies, not the COM rows themselves.
                if (oManualSettlementDetail.isAssigned())
                    DisposeComObject(oManualSettlementDetail);
            }
        }
        #endregion
    }
}
