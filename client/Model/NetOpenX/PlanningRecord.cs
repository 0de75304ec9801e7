/*
 * Mirrors one planning record as a flat bag of nullable, JSON-serialized properties, with no
 * methods, constructor or validation. Numeric and date fields use Nullable types and every
 * property ignores nulls, so a record can be written with only some fields set, and a field absent
 * from received JSON reads back as null rather than zero. Property names, with their mixed casing
 * and underscores, are the JSON keys, since no JsonProperty gives a name; Newtonsoft matches keys
 * case-insensitively when reading, so a key that differs only in case still fills the property.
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
    /// Nothing ties related fields together: each property can be set or left null on its own, and
    /// no member computes one value from another.
    /// </summary>
    public class PlanningRecord
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Meta Meta { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Name { get; set; }
        /// <summary>
        /// Stok_Kodu, CARI_KOD and CARISTOK_KODU are plain strings with no length, format or
        /// non-empty check in this class.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Stok_Kodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string CARI_KOD { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string CARISTOK_KODU { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string CARISTOKISMI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string OLCU_BR { get; set; }
        /// <summary>
        /// Lot_Size, TEDARIK_SURESI and MINSIPARISMIKTARI are doubles, so fractional values are
        /// kept; a double cannot represent every decimal fraction exactly, so round before
        /// comparing quantities for equality.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Lot_Size { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> TEDARIK_SURESI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> MINSIPARISMIKTARI { get; set; }
        /// <summary>
        /// Kilit and many later members are declared as string, so they accept any text; the class
        /// restricts none of them to a fixed set of values.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kilit { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string YUKLEME_PERIYOD_TIPI { get; set; }
        /// <summary>
        /// YUKLEME_GUNU and NAKLIYE_SURESI are int? and accept any Int32, zero and negatives
        /// included; a JSON number with a fractional part or beyond the Int32 range fails to read
        /// into them.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> YUKLEME_GUNU { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> NAKLIYE_SURESI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string KESINLESME_PERIYOD_TIPI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> KESINLESME_SURESI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string HABER_PERIYOD_TIPI { get; set; }
        /// <summary>
        /// PLAN_HAFTA_SAYISI and PLAN_AY_SAYISI are stored separately, with no check that they
        /// agree or that either is positive.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> PLAN_HAFTA_SAYISI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> PLAN_AY_SAYISI { get; set; }
        /// <summary>
        /// DAGITIM_ORANI is a free double with no range check; any value, zero or negative
        /// included, is kept as given.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> DAGITIM_ORANI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SIPARIS_POLITIKA { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Yedek1 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Yedek2 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> FAZTESORAN { get; set; }
        /// <summary>
        /// KayitYapanKul, KayitTarihi, DuzeltmeYapanKul and DuzeltmeTarihi are ordinary settable
        /// properties; the class does not fill or stamp them, so they hold only what a caller or
        /// incoming JSON supplies.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string KayitYapanKul { get; set; }
        /// <summary>
        /// DateTime? values keep whatever Kind the deserializer assigns; how they are written,
        /// including any time-zone offset, depends on the serializer's date settings rather than on
        /// this class.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> KayitTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string DuzeltmeYapanKul { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> DuzeltmeTarihi { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> SATISKDVORANI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> ALISKDVORANI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> FAZLAURORAN { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string ABCKODU { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string PERFORMANSKODU { get; set; }
        /// <summary>
        /// Azami_Stok and Asgari_Stok are set independently; nothing checks how one relates to the
        /// other.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Azami_Stok { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Asgari_Stok { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kul_Mik { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string YapKod { get; set; }
        /// <summary>
        /// Sube_Kodu is int? here, whereas SubeKodu in OrderBatchInvoicingFilterPrm is a string, so
        /// values cannot be copied between the two without conversion.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> Sube_Kodu { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> ISLETME_KODU { get; set; }
        /// <summary>
        /// Kull1N through Kull8N are eight doubles and Kull1S through Kull8S eight strings; each is
        /// an independent slot that the class neither labels nor validates.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull1N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull2N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull3N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull4N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull5N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull6N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull7N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> Kull8N { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull1S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull2S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull3S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull4S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull5S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull6S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull7S { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string Kull8S { get; set; }
        /// <summary>
        /// EXTRAINFO is an opaque string; the class stores and serializes it without parsing.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string EXTRAINFO { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<DateTime> BASTAR { get; set; }
        /// <summary>
        /// Oncelik is an int? with no range; null means absent from the JSON, which differs from an
        /// explicit 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> Oncelik { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SIPARISKARSILAMA { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SIPARISTAKIP { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string PlanlamaTipi { get; set; }
        /// <summary>
        /// MAXSIPARISMIKTARI is not compared with MINSIPARISMIKTARI; any pair of values is
        /// accepted, including one where it is the smaller.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> MAXSIPARISMIKTARI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> ZAMANSKALASI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string TEDARIKCITERCIH { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string AUPSIPARISBAK { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> MALIYET { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string KAPASITEPERYOTTIPI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> KAPASITE { get; set; }
        /// <summary>
        /// KAPASITE and TEDARIK_MIKTARI are doubles like the other quantities, so the same caution
        /// about exact equality applies.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> TEDARIK_MIKTARI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string FASON { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SAT_SIP_YONTEM { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string ISEMRI_YONTEM { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> ORANLAMA_DONEMI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string FASON_ISEMRI { get; set; }
        /// <summary>
        /// KABULYUZDESI is a plain double with no bound, so any value is stored as given.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> KABULYUZDESI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string REZERV_BAK_TAKIP { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string ONEMSIZ_STOK { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string KESINLESEN_GUNCELLENMESIN { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string SIPARIS_ONAYLI { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public string REC_ISEM_OLUS { get; set; }
        /// <summary>
        /// URET_GIRIS_DEPO and URET_CIKIS_DEPO are int? codes that may hold the same value; nothing
        /// here requires them to differ.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> URET_GIRIS_DEPO { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<int> URET_CIKIS_DEPO { get; set; }
        /// <summary>
        /// URETIM_TRANSFER_SURESI is a double while NAKLIYE_SURESI and KESINLESME_SURESI are int?,
        /// so values move between them only with explicit rounding or casting.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]        
        public System.Nullable<double> URETIM_TRANSFER_SURESI { get; set; }
    }

}
