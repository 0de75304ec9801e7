using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Reçeteden iş emri: ana iş emri ve (oluştururken) seçilen satırlar
    /// </summary>
    public class ProductionOrderFromBOMParam
    {
        public string ProductionOrderNumber { get; set; }
        public int AltBOMNo { get; set; }
        public bool SaveBOM { get; set; }
        public int TopProdOrderId { get; set; }
        public string TopProductionOrderNo { get; set; }
        public string RevNo { get; set; }
        public List<ProductionOrderItemFromBOM> ProductionOrderItemList { get; set; }
    }
}
