using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Masraf dağıtımı
    /// </summary>
    public class ForeignTradeStatementDistribution : IModel
    {
        /// <summary>
        /// Dağıtım belgeleri
        /// </summary>
        public List<ForeignTradeStatementDistributionDocument> MasrafDagitimBelges { get; set; }
    }
}
