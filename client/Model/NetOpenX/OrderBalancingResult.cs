/*
 * Holds one row of data as a plain container for Newtonsoft.Json: every member is an auto-property
 * with a public getter and setter, and no method reads or changes them. Each property carries
 * NullValueHandling.Ignore, so a null is left out of the written JSON, and a JSON null leaves the
 * property at its default instead of being assigned. Value-typed fields are declared Nullable, so
 * a field that is absent stays null rather than turning into 0, false or DateTime.MinValue.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NetOpenX.Rest.Client;
using NetOpenX.Rest.Client.Model.Enums;
namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    /// <summary>
    /// No JsonProperty here sets a name, so each JSON key is the property name exactly as written;
    /// renaming a property changes the key it reads and writes.
    /// </summary>
    public class OrderBalancingResult
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Meta Meta { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SiparisNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> SipKont { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SaticiKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SaticiIsim { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string StokKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string StokIsim { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string IslemTipi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> EskiTeslimTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> TeslimTarihi { get; set; }
        /// <summary>
        /// EskiMiktar and Miktar are separate doubles with no link kept between them; a double
        /// cannot hold every decimal fraction exactly, so comparing the two with == can fail on
        /// values that print alike.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> EskiMiktar { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Miktar { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> DepoKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> RevizeEdildi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> Secim { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTDengelemeGuncellenecekSaha> GuncellenecekSaha { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string YeniMusSipNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string EskiMusSipNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> YeniMusSipKont { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> EskiMusSipKont { get; set; }
    }

}
