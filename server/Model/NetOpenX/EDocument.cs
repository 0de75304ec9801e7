using NetOpenX.Rest.Core.Interface;
using NetOpenX50;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// E-belge
    /// </summary>
    public class EDocument : IModel
    {
        /// <summary>
        /// E-belge tipi (e-fatura, e-arşiv)
        /// </summary>
        public TEBelgeTip? Tip { get; set; }

        public string BelgeNo { get; set; }

        public string CariKod { get; set; }

        /// <summary>
        /// Gönderilen belgenin tipi
        /// </summary>
        public TEBelgeBelgeTip? BelgeTipi { get; set; }
    }
}
