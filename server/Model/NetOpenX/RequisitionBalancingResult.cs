/*
 * Holds one requisition balancing row whose fields are a subset of OrderBalancingResult's, with
 * the same names and types.
 */
using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Talep dengeleme satırı
    /// </summary>
    public class RequisitionBalancingResult : IModel
    {
        public string SiparisNo { get; set; }
        public int? SipKont { get; set; }
        public string SaticiKodu { get; set; }
        public string StokKodu { get; set; }
        public DateTime? TeslimTarihi { get; set; }
        public bool? Secim { get; set; }
    }
}
