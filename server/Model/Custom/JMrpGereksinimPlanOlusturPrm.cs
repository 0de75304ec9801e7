using System;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Gereksinim planı oluşturma parametreleri: stok kodu ve tarih aralığı
    /// </summary>
    public class JMrpGereksinimPlanOlusturPrm : IModel
    {
        public string StokKodu { get; set; }
        public DateTime? BasTarih { get; set; }
        public DateTime? BitTarih { get; set; }
    }
}
