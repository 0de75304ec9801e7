using System;
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Özel hesap kapatma süzgeci: cari, tarih aralığı ve isteğe bağlı döviz, proje, plasiyer listeleri
    /// </summary>
    public class ManualSettlementPrepareParam : IModel
    {
        public string CariKod { get; set; }
        public DateTime? BasTarih { get; set; }
        public DateTime? BitTarih { get; set; }
        public List<int> DovizTipiListesi { get; set; }
        public List<string> ProjeKoduListesi { get; set; }
        public List<string> PlasiyerKoduListesi { get; set; }
    }
}
