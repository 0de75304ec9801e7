using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Özel hesap kapatma: carinin açık borç ve alacak hareketleri ile kapatılmış eşleşmeleri
    /// </summary>
    public class ManualSettlement : IModel
    {
        public string CariKod { get; set; }
        public List<ManualSettlementARPsTra> BorcListesi { get; set; }
        public List<ManualSettlementARPsTra> AlacakListesi { get; set; }
        public List<ManualSettlementItem> KapananListesi { get; set; }
    }
}
