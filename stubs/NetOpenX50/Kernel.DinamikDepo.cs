// Part of the engine stand-in (see Kernel.cs): the dynamic warehouse slip. Its lines are the saved
// lines of the document the header names (TBLSTHAR, by STra_FATIRSNO and STra_ACIK); processing
// keeps the movements in TBLDDEPOHAR, their cell lines in TBLDDEPOHUCRE and the cells' serials in
// TBLDDEPOSERI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public DinamikDepo yeniDinamikDepo(Sirket sirket, TDepoHareketTip hareketTipi, TDepoBelgeTip belgeTipi)
        {
            return new DinamikDepo(sirket) { HareketTipi = hareketTipi, BelgeTipi = belgeTipi };
        }
    }

    public enum TDepoHareketTip
    {
        dhtGiris = 0,
        dhtCikis = 1
    }

    public enum TDepoBelgeTip
    {
        dbtFatura = 0,
        dbtIrsaliye = 1
    }

    public class DinamikDepo
    {
        public const string BelgeKalemTablosu = "TBLSTHAR";
        public const string HareketTablosu = "TBLDDEPOHAR";
        public const string HucreTablosu = "TBLDDEPOHUCRE";
        public const string SeriTablosu = "TBLDDEPOSERI";

        private readonly Sirket sirket;
        private List<DepoHareket> hareketler = new List<DepoHareket>();

        internal DinamikDepo(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public TDepoHareketTip HareketTipi { get; set; }
        public TDepoBelgeTip BelgeTipi { get; set; }
        public string BelgeNo { get; set; }
        public string CariKod { get; set; }

        public int HareketAdedi
        {
            get { return hareketler.Count; }
        }

        public DepoHareket get_Hareket(int index)
        {
            return hareketler[index];
        }

        public void KalemleriHazirla()
        {
            hareketler = sirket.Oku<FatKalem>(BelgeKalemTablosu, "STra_FATIRSNO = @p0 AND STra_ACIK = @p1 ORDER BY Sira", BelgeNo, CariKod)
                .Select(k => new DepoHareket { BelgeNo = BelgeNo, StokKodu = k.StokKodu, Miktar = k.STra_GCMIK }).ToList();
        }

        /// <summary>
        /// Places each line's quantity on its cells in turn, each cell taking at most its net
        /// quantity, and keeps the movements.
        /// </summary>
        public void HareketleriIsle()
        {
            foreach (DepoHareket hareket in hareketler)
            {
                double kalan = hareket.Miktar;
                foreach (HucreHareketKalem hucre in hareket.Hucreler)
                {
                    hucre.Miktar = Math.Min(kalan, hucre.NetMiktar);
                    kalan -= hucre.Miktar;
                    sirket.Yaz(HucreTablosu, hucre);
                    foreach (HucreHareketSeri seri in hucre.Seriler)
                        sirket.Yaz(SeriTablosu, seri);
                }
                sirket.Yaz(HareketTablosu, hareket);
            }
        }
    }

    public class DepoHareket
    {
        internal List<HucreHareketKalem> Hucreler = new List<HucreHareketKalem>();

        public string BelgeNo { get; set; }
        public string StokKodu { get; set; }
        public double Miktar { get; set; }

        public int HucreHareketAdedi
        {
            get { return Hucreler.Count; }
        }

        public HucreHareketKalem YeniHucreHareketKalem(string hucreKodu)
        {
            HucreHareketKalem hucre = new HucreHareketKalem { BelgeNo = BelgeNo, StokKodu = StokKodu, HucreKodu = hucreKodu };
            Hucreler.Add(hucre);
            return hucre;
        }

        public HucreHareketKalem get_HucreHareketKalem(int index)
        {
            return Hucreler[index];
        }
    }

    public class HucreHareketKalem
    {
        internal List<HucreHareketSeri> Seriler = new List<HucreHareketSeri>();

        public string BelgeNo { get; set; }
        public string StokKodu { get; set; }
        public string HucreKodu { get; set; }
        public double NetMiktar { get; set; }
        public double Miktar { get; set; }

        public void SeriEkle(string seri1, string seri2, string aciklama1, string aciklama2, double miktar)
        {
            Seriler.Add(new HucreHareketSeri { BelgeNo = BelgeNo, StokKodu = StokKodu, HucreKodu = HucreKodu, Seri1 = seri1, Seri2 = seri2, Aciklama1 = aciklama1, Aciklama2 = aciklama2, Miktar = miktar });
        }
    }

    /// <summary>
    /// A serial of a cell line, as kept in TBLDDEPOSERI.
    /// </summary>
    public class HucreHareketSeri : KalemSeri
    {
        public string BelgeNo { get; set; }
        public string StokKodu { get; set; }
        public string HucreKodu { get; set; }
    }
}
