/*
 * Holds one production order balancing row as nullable data; Secim is a bool?, so null stays
 * distinct from false.
 */
using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// İş emri dengeleme satırı
    /// </summary>
    public class ProductionOrderBalancingResult : IModel
    {
        public string SiparisNo { get; set; }
        public string StokKodu { get; set; }
        public DateTime? TeslimTarihi { get; set; }
        public bool? Secim { get; set; }
    }
}
