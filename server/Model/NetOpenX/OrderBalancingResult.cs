/*
 * Holds one order balancing row as nullable data that implements IModel. Several fields come in
 * pairs of the same type: a field prefixed Eski sits beside one with no prefix or with the Yeni
 * prefix.
 */
using System;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Sipariş dengeleme satırı
    /// </summary>
    public class OrderBalancingResult : IModel
    {
        public string SiparisNo { get; set; }
        public int? SipKont { get; set; }
        public string SaticiKodu { get; set; }
        public string SaticiIsim { get; set; }
        public string StokKodu { get; set; }
        public string StokIsim { get; set; }
        public string IslemTipi { get; set; }
        public DateTime? EskiTeslimTarihi { get; set; }
        public DateTime? TeslimTarihi { get; set; }
        public double? EskiMiktar { get; set; }
        public double? Miktar { get; set; }
        public int? DepoKodu { get; set; }
        public bool? RevizeEdildi { get; set; }
        /// <summary>
        /// Secim is a bool?, so null, true and false are three separate states.
        /// </summary>
        public bool? Secim { get; set; }
        /// <summary>
        /// GuncellenecekSaha is the only enum-typed field in the row and is null when unset.
        /// </summary>
        public JTDengelemeGuncellenecekSaha? GuncellenecekSaha { get; set; }
        public string YeniMusSipNo { get; set; }
        public string EskiMusSipNo { get; set; }
        public int? YeniMusSipKont { get; set; }
        public int? EskiMusSipKont { get; set; }
    }
}
