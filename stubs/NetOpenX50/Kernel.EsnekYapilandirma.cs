// Part of the engine stand-in (see Kernel.cs): flexible configuration. The stocks are the records
// of TBLSTOK; configuration codes are kept per stock in TBLESNYAPKOD with their property values in
// TBLESNYAPDEGER, and property definitions per stock in TBLESNYAPOZELLIK.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public EsnekYapilandirma yeniEsnekYapilandirma(Sirket sirket)
        {
            return new EsnekYapilandirma(sirket);
        }
    }

    public class EsnekYapilandirma
    {
        public const string StokTablosu = "TBLSTOK";
        public const string YapKodTablosu = "TBLESNYAPKOD";
        public const string DegerTablosu = "TBLESNYAPDEGER";
        public const string OzellikTablosu = "TBLESNYAPOZELLIK";

        private readonly Sirket sirket;
        private readonly List<EsnekYapKod> yeniYapKodlar = new List<EsnekYapKod>();
        private readonly List<EsnekYapOzellik> yeniOzellikler = new List<EsnekYapOzellik>();
        private List<EsnekYapStok> stoklar = new List<EsnekYapStok>();

        internal EsnekYapilandirma(Sirket sirket)
        {
            this.sirket = sirket;
        }

        /// <summary>
        /// A SQL condition on the stocks' StokKodu and their configuration codes' YapKod.
        /// </summary>
        public string IleriKisit { get; set; }

        public void StoklariGetir()
        {
            if (string.IsNullOrEmpty(IleriKisit))
            {
                stoklar = sirket.Oku<EsnekYapStok>(StokTablosu, "");
                return;
            }
            stoklar = sirket.Oku<EsnekYapStok>(StokTablosu, "StokKodu IN (SELECT StokKodu FROM (SELECT S.StokKodu, Y.YapKod FROM " + StokTablosu +
                " S LEFT JOIN " + YapKodTablosu + " Y ON Y.StokKodu = S.StokKodu) X WHERE " + IleriKisit + ")");
        }

        public int StokListCount()
        {
            return stoklar.Count;
        }

        public EsnekYapStok StokListItem(int index)
        {
            return stoklar[index];
        }

        /// <summary>
        /// Keeps the selected stocks and reads their configuration codes.
        /// </summary>
        public void Hazirla()
        {
            stoklar = stoklar.Where(s => s.Secili).ToList();
            Yukle();
        }

        public EsnekYapKod YapKodYeni()
        {
            EsnekYapKod yapKod = new EsnekYapKod();
            yeniYapKodlar.Add(yapKod);
            return yapKod;
        }

        /// <summary>
        /// Numbers the new configuration codes and gives each of them to every prepared stock.
        /// </summary>
        public void YapKodKaydet()
        {
            int son = sirket.Oku<EsnekYapKod>(YapKodTablosu, "").Select(k => { int n; return int.TryParse(k.YapKod, out n) ? n : 0; }).DefaultIfEmpty(0).Max();
            foreach (EsnekYapKod yeni in yeniYapKodlar)
            {
                yeni.YapKod = (++son).ToString(CultureInfo.InvariantCulture);
                foreach (EsnekYapStok stok in stoklar)
                {
                    sirket.Yaz(YapKodTablosu, new EsnekYapKod { StokKodu = stok.StokKodu, YapKod = yeni.YapKod });
                    foreach (EsnekYapOzellikDeger deger in yeni.Degerler)
                        sirket.Yaz(DegerTablosu, new EsnekYapOzellikDeger { StokKodu = stok.StokKodu, YapKod = yeni.YapKod, OzKod = deger.OzKod, OzDeger = deger.OzDeger });
                }
            }
            yeniYapKodlar.Clear();
            Yukle();
        }

        public EsnekYapOzellik OzellikYeni()
        {
            EsnekYapOzellik ozellik = new EsnekYapOzellik();
            yeniOzellikler.Add(ozellik);
            return ozellik;
        }

        public void OzellikKaydet()
        {
            foreach (EsnekYapStok stok in stoklar)
                foreach (EsnekYapOzellik ozellik in yeniOzellikler)
                    sirket.Yaz(OzellikTablosu, new EsnekYapOzellik { StokKodu = stok.StokKodu, OzKod = ozellik.OzKod, OzDeger = ozellik.OzDeger }, "StokKodu", "OzKod", "OzDeger");
            yeniOzellikler.Clear();
        }

        public void YapKodSil(string yapKod)
        {
            foreach (EsnekYapStok stok in stoklar)
            {
                sirket.Sil<EsnekYapKod>(YapKodTablosu, "StokKodu = @p0 AND YapKod = @p1", stok.StokKodu, yapKod);
                sirket.Sil<EsnekYapOzellikDeger>(DegerTablosu, "StokKodu = @p0 AND YapKod = @p1", stok.StokKodu, yapKod);
            }
            Yukle();
        }

        private void Yukle()
        {
            foreach (EsnekYapStok stok in stoklar)
            {
                stok.YapKodlar = sirket.Oku<EsnekYapKod>(YapKodTablosu, "StokKodu = @p0", stok.StokKodu);
                foreach (EsnekYapKod yapKod in stok.YapKodlar)
                    yapKod.Degerler = sirket.Oku<EsnekYapOzellikDeger>(DegerTablosu, "StokKodu = @p0 AND YapKod = @p1", stok.StokKodu, yapKod.YapKod);
            }
        }
    }

    /// <summary>
    /// A stock of the flexible configuration, as kept in TBLSTOK; listed stocks are selected until
    /// Secim says otherwise.
    /// </summary>
    public class EsnekYapStok
    {
        internal bool Secili = true;
        internal List<EsnekYapKod> YapKodlar = new List<EsnekYapKod>();

        public string StokKodu { get; set; }

        public bool Secim
        {
            set { Secili = value; }
        }

        public int YapKodListCount
        {
            get { return YapKodlar.Count; }
        }

        public EsnekYapKod YapKodListItem(int index)
        {
            return YapKodlar[index];
        }
    }

    public class EsnekYapKod
    {
        internal List<EsnekYapOzellikDeger> Degerler = new List<EsnekYapOzellikDeger>();

        public string StokKodu { get; set; }
        public string YapKod { get; set; }

        public void OzellikDegerEkle(string ozKod, string ozDeger)
        {
            Degerler.Add(new EsnekYapOzellikDeger { OzKod = ozKod, OzDeger = ozDeger });
        }

        public int OzellikDegerListCount
        {
            get { return Degerler.Count; }
        }

        public EsnekYapOzellikDeger OzellikDegerListItem(int index)
        {
            return Degerler[index];
        }
    }

    /// <summary>
    /// A property with a value defined for a stock.
    /// </summary>
    public class EsnekYapOzellik
    {
        public string StokKodu { get; set; }
        public string OzKod { get; set; }
        public string OzDeger { get; set; }
    }

    /// <summary>
    /// A property value of a stock's configuration code.
    /// </summary>
    public class EsnekYapOzellikDeger : EsnekYapOzellik
    {
        public string YapKod { get; set; }
    }
}
