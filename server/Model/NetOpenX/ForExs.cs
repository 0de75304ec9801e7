using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Döviz
    /// </summary>
    [JXCLassAttribute("TBLDOVIZ", "Sira")]
    public class ForExs : IModel
    {
        /// <summary>
        /// Döviz No
        /// </summary>
        public int? Sira { get; set; }

        /// <summary>
        /// Döviz Adı
        /// </summary>
        public string ISIM { get; set; }
    }
}
