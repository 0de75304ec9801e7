/*
 * Holds one document line as nullable properties, so a value the caller left out can be told apart
 * from zero or false. ItemSlipsKalemsToJSon reads it into the companion service's line format.
 * There, nulls become 0, false or day 0, numbered fields become lists by position, and the KunyeNo
 * to SarjSeri group goes into KalemDetay. FillCurrency writes DovizAdi from STra_DOVTIP.
 */
using System;
using System.Collections.Generic;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// A line of an invoice, waybill or order (a row of its line table); the names are the
    /// engine line's.
    /// </summary>
    public partial class ItemSlipLines
    {
        /// <summary>
        /// Sent as STra_KOD.
        /// </summary>
        public string StokKodu { get; set; }
        /// <summary>
        /// Line position; a null one is sent as 0.
        /// </summary>
        public int? Sira { get; set; }
        public string STra_FATIRSNO { get; set; }
        /// <summary>
        /// Quantities and amounts left null, here and below, are sent as 0.
        /// </summary>
        public double? STra_GCMIK { get; set; }
        public double? STra_GCMIK2 { get; set; }
        public double? CEVRIM { get; set; }
        /// <summary>
        /// Dates, here and below, are sent as whole OLE day numbers, so the time of day is dropped
        /// and null gives 0.
        /// </summary>
        public DateTime? STra_TAR { get; set; }
        public double? STra_NF { get; set; }
        public double? STra_BF { get; set; }
        public double? STra_IAF { get; set; }
        public double? STra_KDV { get; set; }
        public double? STra_SatIsk { get; set; }
        public double? STra_SatIsk2 { get; set; }
        public double? STra_MALFISK { get; set; }
        public string STra_HTUR { get; set; }
        /// <summary>
        /// FillCurrency looks up the name for DovizAdi by this code.
        /// </summary>
        public int? STra_DOVTIP { get; set; }
        public int? PROMASYON_KODU { get; set; }
        public double? STra_DOVFIAT { get; set; }
        public int? STra_ODEGUN { get; set; }
        public string STra_KOD1 { get; set; }
        public string STra_KOD2 { get; set; }
        public string STra_SIPNUM { get; set; }
        public string STra_SIP_TURU { get; set; }
        public string Plasiyer_Kodu { get; set; }
        public string Ekalanneden { get; set; }
        public string Ekalan { get; set; }
        public string Ekalan1 { get; set; }
        public double? Stra_Otv { get; set; }
        public int? Redneden { get; set; }
        public int? STra_SIPKONT { get; set; }
        public string Ambarkabulno { get; set; }
        public int? Firmadovtip { get; set; }
        public double? Firmadovtut { get; set; }
        public double? Firmadovmal { get; set; }
        public string Update_Kodu { get; set; }
        public string Irsaliyeno { get; set; }
        public DateTime? Irsaliyetar { get; set; }
        public string Stra_KosulK { get; set; }
        public int? Ecza_fat_tip { get; set; }
        public DateTime? STra_testar { get; set; }
        public int? Olcubr { get; set; }
        public DateTime? Vadetar { get; set; }
        public string Listeno { get; set; }
        public int? BaglantiNo { get; set; }
        /// <summary>
        /// BrCevrim1 and BrCevrim2 are sent as a two-item list in that order.
        /// </summary>
        public double? BrCevrim1 { get; set; }
        public double? BrCevrim2 { get; set; }
        public double? Yed_Bf { get; set; }
        public string STra_BGTIP { get; set; }
        public string MuhasebeKodu { get; set; }
        public string ReferansKodu { get; set; }
        public string C_Yedek6 { get; set; }
        public string ProjeKodu { get; set; }
        public string STra_FTIRSIP { get; set; }
        public string STra_CARI_KOD { get; set; }
        public string STra_GC { get; set; }
        public int? DEPO_KODU { get; set; }
        public int? Gir_Depo_Kodu { get; set; }
        public string STra_ACIK { get; set; }
        public string Stra_OnayTipi { get; set; }
        public int? Stra_OnayNum { get; set; }
        public int? Stra_SubeKodu { get; set; }
        public int? Stok_IsletmeKod { get; set; }
        public int? Stok_SubeKod { get; set; }
        public int? Stra_Exporttype { get; set; }
        public int? IncKeyNo { get; set; }
        public int? IncKeyNo2 { get; set; }
        public double? TesMik { get; set; }
        public double? TesMFMik { get; set; }
        public string MALADI { get; set; }
        public string SATREF_KOD { get; set; }
        public string STOK_GRKOD { get; set; }
        public string STOK_FIYATKODU { get; set; }
        public int? STMUHDKOD { get; set; }
        public double? SONGIRBFIAT { get; set; }
        /// <summary>
        /// OBR1 to OBR3 are sent as a three-item list, and nulls stay null in it.
        /// </summary>
        public string OBR1 { get; set; }
        public string OBR2 { get; set; }
        public string OBR3 { get; set; }
        public int? SabitDepKod { get; set; }
        public int? DOVTIP { get; set; }
        public int? DOVIZ_TURU { get; set; }
        /// <summary>
        /// Fiyatlar1 to Fiyatlar7 are sent as a seven-item list, with index 0 holding Fiyatlar1 and
        /// nulls sent as 0.
        /// </summary>
        public double? Fiyatlar1 { get; set; }
        public double? Fiyatlar2 { get; set; }
        public double? Fiyatlar3 { get; set; }
        public double? Fiyatlar4 { get; set; }
        public double? Fiyatlar5 { get; set; }
        public double? Fiyatlar6 { get; set; }
        public double? Fiyatlar7 { get; set; }
        public string Kilit { get; set; }
        public double? SatisKDVOran { get; set; }
        public double? AlisKDVOran { get; set; }
        /// <summary>
        /// Sent as its ToJEnum value, or as 0 when null.
        /// </summary>
        public JTFatKalemIskTipi? Isk_Flag { get; set; }
        public int? SipTesKont { get; set; }
        public string Mamulmu { get; set; }
        public string SeriTakibi { get; set; }
        public double? Stra_Exportmik { get; set; }
        public double? STra_SatIsk3 { get; set; }
        public DateTime? Stra_KosTar { get; set; }
        public DateTime? Stra_FiyatTar { get; set; }
        public string S_Yedek2 { get; set; }
        public double? Kul_Mik { get; set; }
        public int? Fiat_birimi { get; set; }
        public string Satici_Kodu { get; set; }
        /// <summary>
        /// Together with Sat_IskTipleri4 to 6, declared further down, these form a six-item list in
        /// number order.
        /// </summary>
        public int? Sat_IskTipleri1 { get; set; }
        public int? Sat_IskTipleri2 { get; set; }
        public int? Sat_IskTipleri3 { get; set; }
        public int? Koli_Inc { get; set; }
        /// <summary>
        /// A null KoliStok is sent as false.
        /// </summary>
        public bool? KoliStok { get; set; }
        public string Tur { get; set; }
        public DateTime? Stra_FiiliTar { get; set; }
        public int? BirimPuan { get; set; }
        public double? PuanDeger { get; set; }
        /// <summary>
        /// Sent as a three-item list, with nulls as 0.
        /// </summary>
        public int? KalemGenIskOran1 { get; set; }
        public int? KalemGenIskOran2 { get; set; }
        public int? KalemGenIskOran3 { get; set; }
        public int? OtvFlag { get; set; }
        public double? Otvtut { get; set; }
        public double? STra_SatIsk4 { get; set; }
        public double? STra_SatIsk5 { get; set; }
        public double? STra_SatIsk6 { get; set; }
        public string Kull1S { get; set; }
        public double? KKMalF { get; set; }
        public int? Stra_FiyatBirimi { get; set; }
        public int? Stra_IrsKont { get; set; }
        public string SatisKilit { get; set; }
        public double? Payda_1 { get; set; }
        public DateTime? D_YEDEK10 { get; set; }
        public int? Sat_IskTipleri4 { get; set; }
        public int? Sat_IskTipleri5 { get; set; }
        public int? Sat_IskTipleri6 { get; set; }
        /// <summary>
        /// Sent under the name Yapkod.
        /// </summary>
        public string YapKod { get; set; }
        /// <summary>
        /// Sent under the name Stra_OTVFiyat.
        /// </summary>
        public double? Stra_OTVFiat { get; set; }
        /// <summary>
        /// Sent under the name BolgFarr.
        /// </summary>
        public double? BolgeFark { get; set; }
        /// <summary>
        /// This field through SarjSeri is sent inside KalemDetay rather than on the line itself.
        /// </summary>
        public string KunyeNo { get; set; }
        public string MalSahibi { get; set; }
        public string MalSahibiTCKNO { get; set; }
        public double? GEKAPTutar { get; set; }
        public double? GEKAPAmbTutar { get; set; }
        /// <summary>
        /// Sent as KalemDetay.StopajOran.
        /// </summary>
        public double? KalemStopajOran { get; set; }
        public int? SevkSubeDepo { get; set; }
        public string MusteriyeSevk { get; set; }
        public string SarjSeri { get; set; }
        public string IadeFaturaNo { get; set; }
        public DateTime? IadeFaturaTarihi { get; set; }
        /// <summary>
        /// A null value is sent as false.
        /// </summary>
        public bool? EsnekMi { get; set; }
        public int? SeriSayisi { get; set; }
        /// <summary>
        /// Line notes, at most ten.
        /// </summary>
        public List<string> SatirBaziAciks { get; set; }
        /// <summary>
        /// Each entry becomes a KalemSeriJson, and a null list is sent as an empty one.
        /// </summary>
        public List<ItemSlipLineSeries> KalemSeri { get; set; }
        public List<ItemSlipLineAssortment> Asorti { get; set; }
        /// <summary>
        /// Apply the conditional free goods of the line when it is saved.
        /// </summary>
        public bool KosulMalFazlasiIsle { get; set; }
        /// <summary>
        /// Name of the line's currency (STra_DOVTIP).
        /// </summary>
        public string DovizAdi { get; set; }
    }
}
