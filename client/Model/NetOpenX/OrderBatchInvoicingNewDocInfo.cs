/*
 * Collects the settings for a new document as a flat, behavior-free model serialized with
 * Newtonsoft.Json. All members are independent nullable properties with no constructor, defaults
 * or cross-field checks, so any combination is accepted as built, including an object with nothing
 * set. Because every property ignores nulls, only the fields a caller assigns are written, and
 * fields missing from incoming JSON stay null.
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
    public class OrderBatchInvoicingNewDocInfo
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Meta Meta { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string BelgeNumarasi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> BelgeTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> EntegreTarihi { get; set; }
        /// <summary>
        /// The enum-typed properties carry no converter attribute, so whether an enum is written as
        /// a number or a name depends on the serializer settings in use; with Newtonsoft's defaults
        /// it is written as its integer value, and renumbering enum members would then change what
        /// is written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTFaturaTipi> BelgeTipi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string ResmiBelgeNo { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string FatIstisnaKodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTTopluSipIrsFatKirilim> KirilimTip { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTTopluSipTevkifatHesap> TevkifatHesapSekli { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string FaturaKasaKodu { get; set; }
        /// <summary>
        /// The bool? flags are three-state: null means the flag is left out of the JSON entirely,
        /// which is distinct from an explicit false.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> Faturalandirilmayacak { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> Bform { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> EIrsaliye { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> TransitIrsaliye { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string IrsFatAciklama { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<JTTopluSipDovizKurGuncelleme> DovizKurGuncellemeSecim { get; set; }
        /// <summary>
        /// SiparislerBirlestirilsin and the five FarkliSipBirlestirilsin flags that follow are
        /// separate properties; nothing in this class makes one depend on another.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> SiparislerBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> TeslimCariFarkliSipBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> KosulKodFarkliSipBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> ProjeKodFarkliSipBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> PlasiyerKodFarkliSipBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<bool> AciklamaFarkliSipBirlestirilsin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string MusteriKodu { get; set; }
        /// <summary>
        /// FiyatArttirimi accepts any double, including zero or a negative number; no range is
        /// enforced here.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> FiyatArttirimi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> TeslimTarihi { get; set; }
    }

}
