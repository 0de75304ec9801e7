using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace NetOpenX.Rest.Client.Model.NetOpenX 
{
    /// <summary>
    /// Holds one item's stock balance for a single branch and warehouse pair, as read from the
    /// service. Every property is nullable and marked to be skipped when null, so a field the
    /// service leaves out stays null rather than becoming zero, and a serialized copy carries only
    /// the fields that were set. A null quantity therefore means "not given", not an empty balance;
    /// callers summing totals should decide how to treat it. Quantities and amounts are doubles, so
    /// sums across many rows can carry small rounding differences. The JSON names follow the
    /// property names as written, including their mixed casing, so renaming a property changes the
    /// field it binds to.
    /// </summary>
    public  class ItemBalances 
    {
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

        /// <summary>
        /// Stok kodu
        /// </summary>
        /// <value>Stok kodu</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Stok_Kodu { get; set; }
        /// <summary>
        /// Şube kodu
        /// </summary>
        /// <value>Şube kodu</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? Sube_Kodu { get; set; }
        /// <summary>
        /// Depo kodu
        /// </summary>
        /// <value>Depo kodu</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? DEPO_KODU { get; set; }
        /// <summary>
        /// Toplam giriş miktarı
        /// </summary>
        /// <value>Toplam giriş miktarı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Top_Giris_Mik { get; set; }
        /// <summary>
        /// Toplam giriş tutarı
        /// </summary>
        /// <value>Toplam giriş tutarı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Top_Giris_Tut { get; set; }
        /// <summary>
        /// Toplam çıkış miktarı
        /// </summary>
        /// <value>Toplam çıkış miktarı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Top_Cikis_Mik { get; set; }
        /// <summary>
        /// Toplam çıkış tutarı
        /// </summary>
        /// <value>Toplam çıkış tutarı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Top_Cikis_Tut { get; set; }
        /// <summary>
        /// Son giriş birim fiatı
        /// </summary>
        /// <value>Son giriş birim fiatı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Son_Gir_Br_Fiat { get; set; }
        /// <summary>
        /// Son giriş net fiatı
        /// </summary>
        /// <value>Son giriş net fiatı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Son_Gir_Net_Fiat { get; set; }
        /// <summary>
        /// Stok dağıtımı
        /// </summary>
        /// <value>Stok dağıtımı</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Stok_Dagitim { get; set; }
        /// <summary>
        /// Müşteri tedarik siparişi
        /// </summary>
        /// <value>Müşteri tedarik siparişi</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Mus_Top_Siparis { get; set; }
        /// <summary>
        /// Müşteri tedarik teslimi
        /// </summary>
        /// <value>Müşteri tedarik teslimi</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Mus_Top_Teslim { get; set; }
        /// <summary>
        /// Satıcı tedarik teslimi
        /// </summary>
        /// <value>Satıcı tedarik teslimi</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Sat_Top_Teslim { get; set; }
        /// <summary>
        /// Satıcı tedarik siparişi
        /// </summary>
        /// <value>Satıcı tedarik siparişi</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Sat_Top_Siparis { get; set; }
        /// <summary>
        /// Yoldaki miktar
        /// </summary>
        /// <value>Yoldaki miktar</value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? YOLMIK { get; set; }
  }
}
