/*
 * Top of a three-level tree: configurations hold items, items hold codes, and codes hold
 * properties.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Esnek yapılandırma
    /// </summary>
    public class FlexibleConfiguration : IModel
    {
        public List<FlexibleConfigItem> FlexibleConfigItemList { get; set; }
    }
}
