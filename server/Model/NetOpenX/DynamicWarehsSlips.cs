using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;
using NetOpenX50;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Dinamik depo fişi
    /// </summary>
    public class DynamicWarehsSlips : IModel
    {
        public TDepoHareketTip? HareketTipi { get; set; }

        public TDepoBelgeTip? BelgeTipi { get; set; }

        /// <summary>
        /// Kalemleri alınan belgenin numarası
        /// </summary>
        public string BelgeNo { get; set; }

        public string CariKod { get; set; }

        public List<DynWarehsSlipLines> Harekets { get; set; }
    }
}
