using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Talep dengeleme kaydı: liste süzgeci ve listeden seçilen satırlar
    /// </summary>
    public class SaveRequisitionBalancingParam
    {
        public RequisitionBalancingPrm RequisitionBalancingParam { get; set; }
        public List<RequisitionBalancingResult> RequisitionBalancingResultList { get; set; }
    }
}
