/*
 * Pairs a configuration code, YapKod, with its list of FlexibleConfigurationProperty entries; the
 * list is null until set.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Stokun yapılandırma kodu
    /// </summary>
    public class FlexibleConfigCode : IModel
    {
        public string YapKod { get; set; }

        public List<FlexibleConfigurationProperty> FlexibleConfigurationPropertyList { get; set; }
    }
}
