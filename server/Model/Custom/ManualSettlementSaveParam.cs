using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Özel hesap kapatma: seçilen borç ve alacak hareketleri verilen tutarlara kadar eşleştirilir
    /// </summary>
    public class ManualSettlementSaveParam : ManualSettlementPrepareParam
    {
        public List<ManualSettlementARPsTra> BorcListesi { get; set; }
        public List<ManualSettlementARPsTra> AlacakListesi { get; set; }
        public double KapatilacakBorcTutari { get; set; }
        public double KapatilacakAlacakTutari { get; set; }
    }
}
