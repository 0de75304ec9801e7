/*
 * Carries a set of optional filter values as a JSON-serializable object with no behavior of its
 * own. Every property defaults to null and is dropped from the written JSON while null, so a
 * caller sets only the criteria it wants and the rest never appear in the payload.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NetOpenX.Rest.Client;
using NetOpenX.Rest.Client.Model.Enums;
namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    public class OrderBatchInvoicingFilterPrm
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Meta Meta { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string CariKodu { get; set; }
        /// <summary>
        /// SipBasTarihi and SipBitisTarihi, like SipBasNo and SipBitNo, are set independently;
        /// nothing here checks that one precedes the other or that both are present.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> SipBasTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> SipBitisTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SipBasNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SipBitNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTSipTipi> SiparisTipi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string KOSULKODU { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string PlasiyerKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string ProjeKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string OzelKod1 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string OzelKod2 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SubeKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> EfatCarilerGetirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Aciklama { get; set; }
        /// <summary>
        /// SqlKisit and SqlSiralama are plain strings that the class puts into JSON exactly as set,
        /// with no checking or escaping of their content.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SqlKisit { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SqlSiralama { get; set; }
        /// <summary>
        /// A null list is omitted from the JSON, whereas an empty list is written as [], so the two
        /// produce different output.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public List<string> EkAciklamalars { get; set; }
    }

}
