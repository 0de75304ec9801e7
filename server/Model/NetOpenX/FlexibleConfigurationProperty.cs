using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Özellik kodu ve değeri
    /// </summary>
    public class FlexibleConfigurationProperty : IModel
    {
        public string OzKod { get; set; }

        public string OzDeger { get; set; }
    }
}
