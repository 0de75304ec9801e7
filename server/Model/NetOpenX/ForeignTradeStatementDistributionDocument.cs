using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Masraf dağıtım belgesi (masrafın dağıtıldığı belge kalemi)
    /// </summary>
    public class ForeignTradeStatementDistributionDocument : IModel
    {
        /// <summary>
        /// Belge no
        /// </summary>
        public string BelgeNo { get; set; }

        /// <summary>
        /// Belgedeki kalem sırası
        /// </summary>
        public int? KalemSira { get; set; }

        /// <summary>
        /// Kaleme dağıtılan masraf tutarı
        /// </summary>
        public double? DagitimTutari { get; set; }
    }
}
