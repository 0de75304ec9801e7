/*
 * Pairs a stock code with its FlexibleConfigCode list, the middle level between
 * FlexibleConfiguration and FlexibleConfigCode.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Esnek yapılandırmada stok
    /// </summary>
    public class FlexibleConfigItem : IModel
    {
        public string StokKodu { get; set; }

        public List<FlexibleConfigCode> FlexibleConfigCodeList { get; set; }
    }
}
