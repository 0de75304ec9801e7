using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Özel hesap kapatma iptali: seçilen eşleşmeler geri alınır
    /// </summary>
    public class ManualSettlementCancelParam : ManualSettlementPrepareParam
    {
        public List<ManualSettlementItem> KapananListesi { get; set; }
    }
}
