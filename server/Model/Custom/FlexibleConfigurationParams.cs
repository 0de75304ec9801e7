using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Seçilen stoklara yapılandırma kodları ekleme
    /// </summary>
    public class FlexibleConfigurationAddParam
    {
        /// <summary>
        /// SQL koşulu (StokKodu, YapKod)
        /// </summary>
        public string AdvancedFilter { get; set; }
        public List<string> ItemCodeList { get; set; }
        /// <summary>
        /// Her biri bir yapılandırma kodunun özellik değerleri
        /// </summary>
        public List<List<FlexibleConfigurationProperty>> ConfigurationList { get; set; }
    }

    /// <summary>
    /// Seçilen stoklara özellik tanımlama
    /// </summary>
    public class FlexibleConfigurationDefinePropertiesParam
    {
        public string AdvancedFilter { get; set; }
        public List<string> ItemCodeList { get; set; }
        public List<FlexibleConfigurationProperty> PropertyList { get; set; }
    }

    /// <summary>
    /// Yapılandırmaları okuma
    /// </summary>
    public class FlexibleConfigurationGetParam
    {
        public string AdvancedFilter { get; set; }
        public List<string> ItemCodeList { get; set; }
    }
}
