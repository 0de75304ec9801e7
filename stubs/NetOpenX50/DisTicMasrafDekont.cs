// Part of the engine stand-in (see Kernel.cs): a foreign-trade expense statement, kept as a row of
// TBLDISTICMASDEK under its type (DIS_TIC_TIPI) and number, its lines as rows of TBLDISTICMASDEKKLM.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public class DisTicMasrafDekont
    {
        private const string Tablo = "TBLDISTICMASDEK";
        private const string KalemTablosu = "TBLDISTICMASDEKKLM";
        private const string Anahtar = "DIS_TIC_TIPI=@p0 AND DekontNo=@p1";
        private readonly Sirket sirket;
        private List<DisTicMasrafDekontKalem> kalemler = new List<DisTicMasrafDekontKalem>();

        public DisTicMasrafDekont()
        {
        }

        internal DisTicMasrafDekont(Sirket sirket, DisTicTipi tip)
        {
            this.sirket = sirket;
            DisTicTip = tip;
        }

        public int DekontNo { get; set; }

        public DisTicTipi DisTicTip { get; set; }

        public int DIS_TIC_TIPI
        {
            get { return (int)DisTicTip; }
            set { DisTicTip = (DisTicTipi)value; }
        }

        public DateTime Tarih { get; set; }

        public string Aciklama { get; set; }

        public int MasrafKalemAdedi
        {
            get { return kalemler.Count; }
        }

        public DisTicMasrafDekontKalem get_MasrafKalem(int index)
        {
            return kalemler[index];
        }

        public DisTicMasrafDekontKalem YeniMasraf()
        {
            DisTicMasrafDekontKalem kalem = new DisTicMasrafDekontKalem { Sirket = sirket };
            kalemler.Add(kalem);
            return kalem;
        }

        /// <summary>
        /// The next free number of the statements of this type.
        /// </summary>
        public int YeniDekontNo()
        {
            return sirket.Oku<DisTicMasrafDekont>(Tablo, "DIS_TIC_TIPI=@p0", DIS_TIC_TIPI).Select(d => d.DekontNo).DefaultIfEmpty(0).Max() + 1;
        }

        public void DekontOku(int dekontNo)
        {
            DisTicMasrafDekont dekont = sirket.Oku<DisTicMasrafDekont>(Tablo, Anahtar, DIS_TIC_TIPI, dekontNo).FirstOrDefault();
            if (dekont == null)
                throw new InvalidOperationException("Dekont bulunamadı: " + DisTicTip + " " + dekontNo);
            DekontNo = dekont.DekontNo;
            Tarih = dekont.Tarih;
            Aciklama = dekont.Aciklama;
            kalemler = sirket.Oku<DisTicMasrafDekontKalem>(KalemTablosu, Anahtar, DIS_TIC_TIPI, dekontNo).OrderBy(k => k.Sira).ToList();
            kalemler.ForEach(k => k.Sirket = sirket);
        }

        /// <summary>
        /// Writes the statement and its lines, replacing what was held under its number, and the
        /// values set on the distribution documents its lines fetched.
        /// </summary>
        public void kayitYeni()
        {
            sirket.Yaz(Tablo, this, "DIS_TIC_TIPI", "DekontNo");
            sirket.Sil<DisTicMasrafDekontKalem>(KalemTablosu, Anahtar, DIS_TIC_TIPI, DekontNo);
            for (int i = 0; i < kalemler.Count; i++)
            {
                kalemler[i].DIS_TIC_TIPI = DIS_TIC_TIPI;
                kalemler[i].DekontNo = DekontNo;
                kalemler[i].Sira = i + 1;
                sirket.Yaz(KalemTablosu, kalemler[i]);
                kalemler[i].MasrafDagitim.Kaydet();
            }
        }

        /// <summary>
        /// Deletes the statement read last and its lines.
        /// </summary>
        public void kayitSil()
        {
            sirket.Sil<DisTicMasrafDekont>(Tablo, Anahtar, DIS_TIC_TIPI, DekontNo);
            sirket.Sil<DisTicMasrafDekontKalem>(KalemTablosu, Anahtar, DIS_TIC_TIPI, DekontNo);
        }
    }
}
