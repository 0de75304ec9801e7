/*
 * Plain property holders with no logic. FaturaJson pairs a GnlFatJson, which carries one Ust, two
 * Kalem lists, a Fatuek, an int FtIrSip and a list of MixedReceipts, with a FaturaInfoJson of
 * boolean switches, one string, and int and long counts. KalemSeriJson is a separate flat record
 * that neither of the other classes references. Lists start null and flags start false until set.
 */
using System.Collections.Generic;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Core.Helper
{
    public class FaturaJson
    {
        public GnlFatJson GnlFat { get; set; }
        public FaturaInfoJson FaturaInfo { get; set; }
    }
    public class FaturaInfoJson
    {
        public bool FaturaOtvTevkifatHesaplansin { get; set; }
        public bool OtomatikIslemTipiGetir { get; set; }
        public bool YuklemeGunuHesapla { get; set; }
        public bool KosulluHesapla { get; set; }
        public bool OtoBolgeFarkIskGetir { get; set; }
        public bool EPostaGonderilsin { get; set; }
        public bool SonNumaraYazilsin { get; set; }
        public bool SeriliHesapla { get; set; }
        public bool TahsilatKayitKullan { get; set; }
        public bool FiyatSistemineGoreHesapla { get; set; }
        public bool KayitliNumaraOtomatikGuncellensin { get; set; }
        public bool MaliyetTipineGoreHesapla { get; set; }
        public bool AcikBelgeTahsilat { get; set; }
        public bool OtomatikOdemeKoduGetir { get; set; }
        public bool StokKartinaGoreHesapla { get; set; }
        public string Siralama { get; set; }
        public bool BaglantiKontrol { get; set; }
        public bool RiskKontrol { get; set; }
        public bool OtoVadeGunGetir { get; set; }
        public bool TransactSupport { get; set; }
        public bool OtoNakliyeKatSayisiGetir { get; set; }
        public bool OtoIskontoGetir { get; set; }
        public bool MuhasebelesmisBelge { get; set; }
        /// <summary>
        /// KalemAdedi and TahsilatKalemAdedi are stored values, not computed from Kalem or
        /// Tahsilats, so nothing here keeps them in step with those lists.
        /// </summary>
        public int KalemAdedi { get; set; }
        public long InternalObjectAddress { get; set; }
        public int TahsilatKalemAdedi { get; set; }
        public bool OtomatikCevrimYapilsin { get; set; }
    }

    public class GnlFatJson
    {
        public Ust Ust { get; set; }
        public List<Kalem> Kalem { get; set; }
        /// <summary>
        /// YedekKalem has the same element type as Kalem, but nothing here links or copies one list
        /// to the other.
        /// </summary>
        public List<Kalem> YedekKalem { get; set; }
        public Fatuek Fatuek { get; set; }
        public int FtIrSip { get; set; }
        /// <summary>
        /// Quick receipts sent with the document.
        /// </summary>
        public List<MixedReceipts> Tahsilats { get; set; }
    }
    public class KalemSeriJson
    {
        public string ACIK3 { get; set; }
        public string ACIK2 { get; set; }
        public string ACIK1 { get; set; }
        public string SERI_NO_4 { get; set; }
        public string SERI_NO_3 { get; set; }
        public double MIKTAR { get; set; }
        public string ACIKLAMA_5 { get; set; }
        public string ACIKLAMA_4 { get; set; }
        public string GCKOD { get; set; }
        public double MIKTAR2 { get; set; }
        public string SERI_NO { get; set; }
        /// <summary>
        /// SON_KULLANMA_TARIHI is an int, not a DateTime, so its encoding is set by whatever code
        /// fills it.
        /// </summary>
        public int SON_KULLANMA_TARIHI { get; set; }
    }

}
