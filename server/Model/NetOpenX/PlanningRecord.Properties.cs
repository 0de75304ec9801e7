/*
 * Carries one planning record as a flat set of nullable or string properties; the class is
 * declared partial and does not implement IModel. A property that is never set stays null, so it
 * can be told apart from zero or an empty text. Many values that read like switches are strings
 * rather than bools, so which text they accept is decided by whoever reads them, not by this
 * class.
 */
using System;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Stok planlama kaydı: the fields ToComUpdated copies onto the engine's PlanlamaKayitlari.
    /// Every field is optional; an unset one leaves the engine's value as it is.
    /// </summary>
    public partial class PlanningRecord
    {
        public bool? TransactSupport { get; set; }
        public string Stok_Kodu { get; set; }
        public string CARI_KOD { get; set; }
        public string CARISTOK_KODU { get; set; }
        public string CARISTOKISMI { get; set; }
        public string OLCU_BR { get; set; }
        public double? Lot_Size { get; set; }
        public double? TEDARIK_SURESI { get; set; }
        public double? MINSIPARISMIKTARI { get; set; }
        public string Kilit { get; set; }
        /// <summary>
        /// YUKLEME_PERIYOD_TIPI and KESINLESME_PERIYOD_TIPI are strings set apart from the int?
        /// values near them, and nothing here checks that a type and its number agree.
        /// </summary>
        public string YUKLEME_PERIYOD_TIPI { get; set; }
        public int? YUKLEME_GUNU { get; set; }
        public int? NAKLIYE_SURESI { get; set; }
        public string KESINLESME_PERIYOD_TIPI { get; set; }
        public int? KESINLESME_SURESI { get; set; }
        public string HABER_PERIYOD_TIPI { get; set; }
        public int? PLAN_HAFTA_SAYISI { get; set; }
        public int? PLAN_AY_SAYISI { get; set; }
        public double? DAGITIM_ORANI { get; set; }
        public string SIPARIS_POLITIKA { get; set; }
        public string Yedek1 { get; set; }
        public string Yedek2 { get; set; }
        public double? FAZTESORAN { get; set; }
        /// <summary>
        /// KayitYapanKul with KayitTarihi, and DuzeltmeYapanKul with DuzeltmeTarihi, are plain
        /// settable pairs of a string and a DateTime?; nothing here stamps them.
        /// </summary>
        public string KayitYapanKul { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string DuzeltmeYapanKul { get; set; }
        public DateTime? DuzeltmeTarihi { get; set; }
        public double? SATISKDVORANI { get; set; }
        public double? ALISKDVORANI { get; set; }
        public double? FAZLAURORAN { get; set; }
        public string ABCKODU { get; set; }
        public string PERFORMANSKODU { get; set; }
        public double? Azami_Stok { get; set; }
        public double? Asgari_Stok { get; set; }
        public double? Kul_Mik { get; set; }
        public string YapKod { get; set; }
        public int? Sube_Kodu { get; set; }
        public int? ISLETME_KODU { get; set; }
        /// <summary>
        /// Kull1N to Kull8N are eight double? slots and Kull1S to Kull8S are eight string slots, so
        /// a value goes into a slot of the matching type.
        /// </summary>
        public double? Kull1N { get; set; }
        public double? Kull2N { get; set; }
        public double? Kull3N { get; set; }
        public double? Kull4N { get; set; }
        public double? Kull5N { get; set; }
        public double? Kull6N { get; set; }
        public double? Kull7N { get; set; }
        public double? Kull8N { get; set; }
        public string Kull1S { get; set; }
        public string Kull2S { get; set; }
        public string Kull3S { get; set; }
        public string Kull4S { get; set; }
        public string Kull5S { get; set; }
        public string Kull6S { get; set; }
        public string Kull7S { get; set; }
        public string Kull8S { get; set; }
        public string EXTRAINFO { get; set; }
        public DateTime? BASTAR { get; set; }
        public int? Oncelik { get; set; }
        public string SIPARISKARSILAMA { get; set; }
        public string SIPARISTAKIP { get; set; }
        public string PlanlamaTipi { get; set; }
        public double? MAXSIPARISMIKTARI { get; set; }
        public double? ZAMANSKALASI { get; set; }
        public string TEDARIKCITERCIH { get; set; }
        public string AUPSIPARISBAK { get; set; }
        public double? MALIYET { get; set; }
        public string KAPASITEPERYOTTIPI { get; set; }
        public double? KAPASITE { get; set; }
        public double? TEDARIK_MIKTARI { get; set; }
        public string FASON { get; set; }
        public string SAT_SIP_YONTEM { get; set; }
        public string ISEMRI_YONTEM { get; set; }
        public int? ORANLAMA_DONEMI { get; set; }
        public string FASON_ISEMRI { get; set; }
        public double? KABULYUZDESI { get; set; }
        public string REZERV_BAK_TAKIP { get; set; }
        /// <summary>
        /// Switch-like fields such as ONEMSIZ_STOK, KESINLESEN_GUNCELLENMESIN and SIPARIS_ONAYLI
        /// are strings, not bools, so any text passes here.
        /// </summary>
        public string ONEMSIZ_STOK { get; set; }
        public string KESINLESEN_GUNCELLENMESIN { get; set; }
        public string SIPARIS_ONAYLI { get; set; }
        public string REC_ISEM_OLUS { get; set; }
        /// <summary>
        /// URET_GIRIS_DEPO and URET_CIKIS_DEPO are int? values set independently, and an equal pair
        /// is not rejected here.
        /// </summary>
        public int? URET_GIRIS_DEPO { get; set; }
        public int? URET_CIKIS_DEPO { get; set; }
        public double? URETIM_TRANSFER_SURESI { get; set; }
    }
}
