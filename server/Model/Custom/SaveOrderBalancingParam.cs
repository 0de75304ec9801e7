using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Sipariş dengeleme kaydı: liste süzgeci ve listeden seçilen satırlar
    /// </summary>
    public class SaveOrderBalancingParam
    {
        public OrderBalancingPrm OrderBalancingParam { get; set; }
        public List<OrderBalancingResult> OrderBalancingResultList { get; set; }
    }
}
