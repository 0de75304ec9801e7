// Part of the engine stand-in (see Kernel.cs): manual settlement of an account. The debit and credit
// lists are the account's movements with an open amount that the company database holds
// (TBLCARIHAREKET), narrowed by the date range and the added currency, project and sales-rep
// lists; the matched list is the account's matches (TBLOZELHESKAPAT). Matching closes the selected
// debits against the selected credits up to the amounts given; cancelling removes the selected
// matches and reopens their movements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public OzelHesKapat yeniOzelHesKapat(Sirket sirket)
        {
            return new OzelHesKapat(sirket);
        }
    }

    /// <summary>
    /// A movement of an account: BA is "B" for a debit, "A" for a credit.
    /// </summary>
    public class OzelHesKapatHareket
    {
        public int Sira { get; set; }
        public string CariKod { get; set; }
        public string BA { get; set; }
        public DateTime Tarih { get; set; }
        public string BelgeNo { get; set; }
        public double Tutar { get; set; }
        public double AcikTutar { get; set; }
        public int DovizTipi { get; set; }
        public string ProjeKodu { get; set; }
        public string PlasiyerKodu { get; set; }
        public bool Secim { get; set; }
    }

    /// <summary>
    /// A match of a debit movement (A_SIRA) with a credit movement (B_SIRA).
    /// </summary>
    public class OzelHesKapatKapanan
    {
        public string CariKod { get; set; }
        public int A_SIRA { get; set; }
        public int B_SIRA { get; set; }
        public double Tutar { get; set; }
        public bool Secim { get; set; }
    }

    public class OzelHesKapat
    {
        private const string HareketTablosu = "TBLCARIHAREKET";
        private const string KapananTablosu = "TBLOZELHESKAPAT";
        private readonly Sirket sirket;
        private readonly List<int> dovizTipleri = new List<int>();
        private readonly List<string> projeKodlari = new List<string>();
        private readonly List<string> plasiyerKodlari = new List<string>();
        private List<OzelHesKapatHareket> borclar = new List<OzelHesKapatHareket>();
        private List<OzelHesKapatHareket> alacaklar = new List<OzelHesKapatHareket>();
        private List<OzelHesKapatKapanan> kapananlar = new List<OzelHesKapatKapanan>();

        internal OzelHesKapat(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public string CariKod { get; set; }
        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }

        public int BorcListCount { get { return borclar.Count; } }
        public int AlacakListCount { get { return alacaklar.Count; } }
        public int KapananListCount { get { return kapananlar.Count; } }
        public OzelHesKapatHareket BorcListItem(int index) { return borclar[index]; }
        public OzelHesKapatHareket AlacakListItem(int index) { return alacaklar[index]; }
        public OzelHesKapatKapanan KapananListItem(int index) { return kapananlar[index]; }

        public void DovizTipiEkle(int dovizTipi) { dovizTipleri.Add(dovizTipi); }
        public void ProjeKoduEkle(string projeKodu) { projeKodlari.Add(projeKodu); }
        public void PlasiyerKoduEkle(string plasiyerKodu) { plasiyerKodlari.Add(plasiyerKodu); }

        public void Hazirla()
        {
            List<OzelHesKapatHareket> acik = sirket.Oku<OzelHesKapatHareket>(HareketTablosu, "CariKod=@p0 AND AcikTutar>0", CariKod)
                .Where(h => (BasTarih == default(DateTime) || h.Tarih >= BasTarih) && (BitTarih == default(DateTime) || h.Tarih <= BitTarih)
                    && (dovizTipleri.Count == 0 || dovizTipleri.Contains(h.DovizTipi))
                    && (projeKodlari.Count == 0 || projeKodlari.Contains(h.ProjeKodu))
                    && (plasiyerKodlari.Count == 0 || plasiyerKodlari.Contains(h.PlasiyerKodu))).ToList();
            acik.ForEach(h => h.Secim = false);
            borclar = acik.Where(h => h.BA == "B").ToList();
            alacaklar = acik.Where(h => h.BA == "A").ToList();
            kapananlar = sirket.Oku<OzelHesKapatKapanan>(KapananTablosu, "CariKod=@p0", CariKod);
        }

        public void OzelHesapKapat(double borcTutari, double alacakTutari)
        {
            foreach (OzelHesKapatHareket borc in borclar.Where(h => h.Secim))
                foreach (OzelHesKapatHareket alacak in alacaklar.Where(h => h.Secim))
                {
                    double tutar = Math.Min(Math.Min(borc.AcikTutar, alacak.AcikTutar), Math.Min(borcTutari, alacakTutari));
                    if (tutar <= 0)
                        continue;
                    borc.AcikTutar -= tutar;
                    alacak.AcikTutar -= tutar;
                    borcTutari -= tutar;
                    alacakTutari -= tutar;
                    sirket.Yaz(HareketTablosu, borc, "Sira");
                    sirket.Yaz(HareketTablosu, alacak, "Sira");
                    sirket.Yaz(KapananTablosu, new OzelHesKapatKapanan { CariKod = CariKod, A_SIRA = borc.Sira, B_SIRA = alacak.Sira, Tutar = tutar });
                }
            Hazirla();
        }

        public void OzelHesapIptal()
        {
            foreach (OzelHesKapatKapanan kapanan in kapananlar.Where(k => k.Secim))
            {
                sirket.Sil<OzelHesKapatKapanan>(KapananTablosu, "A_SIRA=@p0 AND B_SIRA=@p1", kapanan.A_SIRA, kapanan.B_SIRA);
                foreach (OzelHesKapatHareket hareket in sirket.Oku<OzelHesKapatHareket>(HareketTablosu, "Sira=@p0 OR Sira=@p1", kapanan.A_SIRA, kapanan.B_SIRA))
                {
                    hareket.AcikTutar += kapanan.Tutar;
                    sirket.Yaz(HareketTablosu, hareket, "Sira");
                }
            }
        }
    }
}
