/*
 * Builds production orders from a bill of materials through a NetOpenX50 RecetedenIsemri object,
 * in two steps that read the same "dto" request parameter. PrepareProductionOrderItemList
 * configures the object, prepares its selection list and copies each entry into a
 * ProductionOrderItemFromBOM for the caller. GenerateProductionOrderItems repeats that
 * configuration, applies the caller's Secim choices to the freshly prepared list and then creates
 * the orders from it. Each call creates and disposes its own object, and exceptions come back as a
 * failed TResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.NetOpenX;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    public class RecetedenIsemriBll : BaseBll<ProductionOrderFromBOM>, IBaseBll<ProductionOrderFromBOM>
    {
        public RecetedenIsemriBll(TaskParams prms) : base(prms)
        {
        }

        public TResult<List<ProductionOrderItemFromBOM>> PrepareProductionOrderItemList()
        {
            var dataList = new List<ProductionOrderItemFromBOM>();

            try
            {
                // If "dto" holds another type, this explicit cast throws InvalidCastException,
                // which the outer catch returns as ExceptionThrown.
                var dto = (ProductionOrderFromBOMParam)Params.Get("dto");
                NetOpenX50.RecetedenIsemri recetedenIsemri = null;
                // The inner try/finally releases the COM object on success and on failure, before
                // the outer catch turns any exception into a result.
                try
                {
                    recetedenIsemri = Auth.NKernel.yeniRecetedenIsemri(Auth.NSirket);
                    recetedenIsemri.IsEmriNo = dto.ProductionOrderNumber;
                    recetedenIsemri.AltReceteNo = dto.AltBOMNo;
                    recetedenIsemri.ReceteSakla = dto.SaveBOM;
                    recetedenIsemri.UstIsEmriId = dto.TopProdOrderId;
                    recetedenIsemri.UstIsEmriNo = dto.TopProductionOrderNo;
                    recetedenIsemri.RevNo = dto.RevNo;
                    // All six properties are set before this call so the prepared list reflects
                    // them, and IsemriSecimList is read only after it.
                    recetedenIsemri.IsemriSecimListHazirla();

                    for (int i = 0; i < recetedenIsemri.IsemriSecimList.Count; i++)
                    {
                        var tmpRecetedenIsemriSecim = recetedenIsemri.IsemriSecimList.Get(i);
                        var item = new ProductionOrderItemFromBOM();
                        item.ToJson(tmpRecetedenIsemriSecim);
                        dataList.Add(item);
                    }
                }
                finally
                {
                    DisposeComObject(recetedenIsemri);
                }

                return new TResult<List<ProductionOrderItemFromBOM>>
                {
                    IsSuccessful = true,
                    Data = dataList
                };
            }
            catch (Exception exception)
            {
                return new TResult<List<ProductionOrderItemFromBOM>>(ErrorHelper.ErrorCode.ExceptionThrown, exception);
            }
        }

        public TResult<List<ProductionOrderItemFromBOM>> GenerateProductionOrderItems()
        {
            var dataList = new List<ProductionOrderItemFromBOM>();
            try
            {
                var dto = (ProductionOrderFromBOMParam)Params.Get("dto");
                NetOpenX50.RecetedenIsemri recetedenIsemri = null;
                try
                {
                    recetedenIsemri = Auth.NKernel.yeniRecetedenIsemri(Auth.NSirket);
                    recetedenIsemri.IsEmriNo = dto.ProductionOrderNumber;
                    recetedenIsemri.AltReceteNo = dto.AltBOMNo;
                    recetedenIsemri.ReceteSakla = dto.SaveBOM;
                    recetedenIsemri.UstIsEmriId = dto.TopProdOrderId;
                    recetedenIsemri.UstIsEmriNo = dto.TopProductionOrderNo;
                    recetedenIsemri.RevNo = dto.RevNo;
                    recetedenIsemri.IsemriSecimListHazirla();

                    for (int i = 0; i < recetedenIsemri.IsemriSecimList.Count; i++)
                    {
                        var tmpRecetedenIsemriSecim = recetedenIsemri.IsemriSecimList.Get(i);

                        // A caller's item matches only when Id, StokKodu, YapKod, MamulKodu and
                        // MamulYapKod are all equal, and with duplicates the first one wins. A
                        // null ProductionOrderItemList makes FirstOrDefault throw
                        // ArgumentNullException, which is caught below.
                        var item = dto.ProductionOrderItemList.FirstOrDefault(
                        x => x.Id == tmpRecetedenIsemriSecim.Id
                        && x.StokKodu == tmpRecetedenIsemriSecim.StokKodu
                        && x.YapKod == tmpRecetedenIsemriSecim.YapKod
                        && x.MamulKodu == tmpRecetedenIsemriSecim.MamulKodu
                        && x.MamulYapKod == tmpRecetedenIsemriSecim.MamulYapKod);

                        // Entries with no matching caller item keep the Secim value that the
                        // prepared list gave them.
                        if (item != null)
                        {
                            // A null Secim counts as not selected, so an item sent with Secim null
                            // clears that entry's selection.
                            tmpRecetedenIsemriSecim.Secim = item.Secim ?? false;
                        }

                    }

                    // This runs only after every entry has been checked against the caller's
                    // items, so order creation sees their choices.
                    recetedenIsemri.IsemriSecimListtenIsemirleriniOlustur();
                }
                finally
                {
                    DisposeComObject(recetedenIsemri);
                }

                // Nothing is added to dataList in this method, so a successful call returns an
                // empty list.
                return new TResult<List<ProductionOrderItemFromBOM>>
                {
                    IsSuccessful = true,
                    Data = dataList
                };
            }
            catch (Exception exception)
            {
                return new TResult<List<ProductionOrderItemFromBOM>>(ErrorHelper.ErrorCode.ExceptionThrown, exception);
            }
        }
    }
}
