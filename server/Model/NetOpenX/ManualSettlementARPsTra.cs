using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Özel hesap kapatmada carinin açık borç veya alacak hareketi
    /// </summary>
    public class ManualSettlementARPsTra : IModel
    {
        public int? Sira { get; set; }
        public DateTime? Tarih { get; set; }
        public string BelgeNo { get; set; }
        public double? Tutar { get; set; }
        /// <summary>
        /// Hareketin henüz kapatılmamış tutarı
        /// </summary>
        public double? AcikTutar { get; set; }
        public int? DovizTipi { get; set; }
        public string ProjeKodu { get; set; }
        public string PlasiyerKodu { get; set; }
        public bool? Secim { get; set; }
    }
}
