using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Serbest üretim sonu kaydı kalemi
    /// </summary>
    public class FinishedGoodsReceiptWChangesLines : IModel
    {
        /// <summary>
        /// Kayıt anahtarı; kayıtlı bir fişin kalemi bununla eşleşir
        /// </summary>
        public int? IncKeyNo { get; set; }
        public string StokKodu { get; set; }
        public string YapKod { get; set; }
        public double? Miktar { get; set; }
        public int? DepoKodu { get; set; }
        public List<ItemSlipLineSeries> KalemSeri { get; set; }
        public List<ShrinkageDetail> ShrinkageDetailList { get; set; }
    }
}
