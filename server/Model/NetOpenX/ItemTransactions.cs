/*
 * Carries one item transaction as a flat set of properties, each either nullable or a string. A
 * property that is never set stays null and can be told apart from zero, false or an empty text.
 * The class is declared partial, so its members may be spread over more than one file. Unlike the
 * balancing result models, it does not implement IModel.
 */
using System;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Stok hareketi: the fields ToComUpdated copies onto the engine's StokHareket. Every field is
    /// optional; an unset one leaves the engine's value as it is.
    /// </summary>
    public partial class ItemTransactions
    {
        public bool? TransactSupport { get; set; }
        public bool? SonKayitNoAl { get; set; }
        public string Stok_Kodu { get; set; }
        public string Fisno { get; set; }
        /// <summary>
        /// Sthar_Gcmik and Sthar_Gcmik2 are both double? and are set independently; nothing here
        /// ties one to the other.
        /// </summary>
        public double? Sthar_Gcmik { get; set; }
        public double? Sthar_Gcmik2 { get; set; }
        public double? CEVRIM { get; set; }
        public string Sthar_Gckod { get; set; }
        public DateTime? Sthar_Tarih { get; set; }
        public double? Sthar_Nf { get; set; }
        public double? Sthar_Bf { get; set; }
        public double? Sthar_Iaf { get; set; }
        public double? Sthar_Kdv { get; set; }
        public int? DEPO_KODU { get; set; }
        public string Sthar_Aciklama { get; set; }
        /// <summary>
        /// Sthar_Satisk, Sthar_Satisk2 and STra_SatIsk3 to STra_SatIsk6 are six doubles whose
        /// numbering matches the six int? fields Satisk1tip to Satisk6tip further down, but each is
        /// set on its own.
        /// </summary>
        public double? Sthar_Satisk { get; set; }
        public double? Sthar_Malfisk { get; set; }
        public string Sthar_Ftirsip { get; set; }
        public double? Sthar_Satisk2 { get; set; }
        public double? Liste_Fiat { get; set; }
        public string Sthar_Htur { get; set; }
        public int? Sthar_Dovtip { get; set; }
        public int? PROMASYON_KODU { get; set; }
        public double? Sthar_Dovfiat { get; set; }
        public int? Sthar_Odegun { get; set; }
        public double? STra_SatIsk3 { get; set; }
        public double? STra_SatIsk4 { get; set; }
        public double? STra_SatIsk5 { get; set; }
        public double? STra_SatIsk6 { get; set; }
        public string Sthar_Bgtip { get; set; }
        public string Sthar_Kod1 { get; set; }
        public string Sthar_Kod2 { get; set; }
        public string Sthar_Sipnum { get; set; }
        public string Sthar_Carikod { get; set; }
        public string Sthar_Sip_Turu { get; set; }
        public string Plasiyer_Kodu { get; set; }
        public string Ekalan_Neden { get; set; }
        public string Ekalan { get; set; }
        public string Ekalan1 { get; set; }
        public double? Redmik { get; set; }
        public int? Redneden { get; set; }
        public int? Sira { get; set; }
        public int? STra_SIPKONT { get; set; }
        public string Ambar_Kabulno { get; set; }
        public int? Firma_Dovtip { get; set; }
        public double? Firma_Dovtut { get; set; }
        public double? Firma_Dovmal { get; set; }
        public string Update_Kodu { get; set; }
        public string Irsaliye_No { get; set; }
        public DateTime? Irsaliye_Tarih { get; set; }
        public string KOSULKODU { get; set; }
        public int? Ecza_fat_tip { get; set; }
        public DateTime? Sthar_Testar { get; set; }
        public int? Olcubr { get; set; }
        /// <summary>
        /// IncKeyNo and Sira are carried like any other field; nothing here makes them unique.
        /// </summary>
        public int? IncKeyNo { get; set; }
        public DateTime? Vade_Tarihi { get; set; }
        public string Liste_No { get; set; }
        public int? Baglanti_No { get; set; }
        public int? Sube_Kodu { get; set; }
        public string Muh_Kodu { get; set; }
        /// <summary>
        /// The ten spare fields differ in type by position: two strings, three doubles, a string, a
        /// byte, an int, a long and a date. A value must fit the type of the slot it goes into.
        /// </summary>
        public string S_Yedek1 { get; set; }
        public string S_Yedek2 { get; set; }
        public double? F_Yedek3 { get; set; }
        public double? F_Yedek4 { get; set; }
        public double? F_Yedek5 { get; set; }
        public string C_Yedek6 { get; set; }
        public byte? B_Yedek7 { get; set; }
        public int? I_Yedek8 { get; set; }
        public long? L_Yedek9 { get; set; }
        public DateTime? D_YEDEK10 { get; set; }
        public string Proje_Kodu { get; set; }
        public DateTime? FIYATTARIHI { get; set; }
        public DateTime? KOSULTARIHI { get; set; }
        public int? Satisk1tip { get; set; }
        public int? Satisk2tip { get; set; }
        public int? Satisk3tip { get; set; }
        public int? Satisk4tip { get; set; }
        public int? Satisk5tip { get; set; }
        public int? Satisk6tip { get; set; }
        public int? EXPORTTYPE { get; set; }
        public double? Exportmik { get; set; }
        public DateTime? DuzeltmeTarihi { get; set; }
        public string OnayTipi { get; set; }
        public int? OnayNum { get; set; }
        public double? KKMalF { get; set; }
        public int? Stra_IrsKont { get; set; }
        public string YapKod { get; set; }
        /// <summary>
        /// GirisDepoKodu is an int? like DEPO_KODU and is set separately from it.
        /// </summary>
        public int? GirisDepoKodu { get; set; }
    }
}
