using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using NetOpenX.Rest.Client.Helper;

namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    /// <summary>
    /// Item payload with basic and extra details. The basic block is marked as required in its own
    /// comment, yet nothing here checks it; a null one is passed on as is. Unlike Meta and Name,
    /// the two detail blocks carry no null-skipping attribute, so under default settings they would
    /// be written as null.
    /// </summary>
    public class Items
    {
        /// <summary>
        /// Temel bilgiler - *Zorunlu*
        /// </summary>
        public ItemsPrimInfo StokTemelBilgi { get; set; }

        /// <summary>
        /// Ek bilgiler
        /// </summary>
        public ItemsSuppInfo StokEkBilgi { get; set; }
        /// <summary>
        /// Json Serialize
        /// </summary>
        public string Serialize()
        {
            // Output depends on the shared serializer helper's settings, not only on the
            // attributes here.
            return JSonSerializer<Items>.Serialize(this);
        }

        /// <summary>
        /// Meta datası
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Meta Meta { get; set; }
        /// <summary>
        /// Stok adı
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

    }
}
