using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// İş emri dengeleme kaydı: liste süzgeci ve listeden seçilen satırlar
    /// </summary>
    public class SaveProductionOrderBalancingParam
    {
        public ProductionOrderBalancingPrm ProductionOrderBalancingParam { get; set; }
        public List<ProductionOrderBalancingResult> ProductionOrderBalancingResultList { get; set; }
    }
}
