// Part of the engine stand-in (see Kernel.cs): a finished-goods receipt with changes, its lines,
// serials and scrap details, kept in the company database (tables TBLSERBESTUSK, ...KALEM, ...SERI,
// ...FIRE). FisUret produces the lines from the product's recipe held in TBLSERBESTUSKRECETE and
// IsEmrindenGetir fills the header from a work order held in TBLSERBESTUSKISEMRI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NetOpenX50
{
    public enum TGirisCikis
    {
        gcGiris = 0,
        gcCikis = 1
    }

    public class SerbestUSK
    {
        internal const string Tablo = "TBLSERBESTUSK", KalemTablo = "TBLSERBESTUSKKALEM", SeriTablo = "TBLSERBESTUSKSERI", FireTablo = "TBLSERBESTUSKFIRE";
        internal Sirket sirket;
        private string yuklenenNo;
        internal readonly List<SerbestUSKKalem> kalemler = new List<SerbestUSKKalem>();
        private readonly List<SerbestUSKSeri> seriler = new List<SerbestUSKSeri>();
        private readonly List<SerbestUSKFireDetay> fireler = new List<SerbestUSKFireDetay>();

        public string UretSon_FisNo { get; set; }
        public int IncKeyNo { get; set; }
        public DateTime UretSon_Tarih { get; set; }
        public string UretSon_Mamul { get; set; }
        public double UretSon_Miktar { get; set; }
        public int UretSon_Depo { get; set; }
        public string UretSon_SipNo { get; set; }
        public string Aciklama { get; set; }
        public bool AltRecKullan { get; set; }
        public int AltRecNo { get; set; }
        public int BAKIYE_DEPO { get; set; }
        public int DepoOnceligi { get; set; }
        public string C_Yedek1 { get; set; }
        public string C_Yedek2 { get; set; }
        public byte B_Yedek1 { get; set; }
        public byte B_Yedek2 { get; set; }
        public DateTime D_Yedek1 { get; set; }
        public DateTime D_Yedek2 { get; set; }
        public double F_Yedek1 { get; set; }
        public double F_Yedek2 { get; set; }
        public int I_Yedek1 { get; set; }
        public int I_Yedek2 { get; set; }
        public string KayitYapanKul { get; set; }
        public DateTime KayitTarihi { get; set; }
        public string DuzeltmeYapanKul { get; set; }
        public DateTime DuzeltmeTarihi { get; set; }
        public bool TransactSupport { get; set; } = true;
        public bool KayitlaraGecilsin { get; set; } = true;
        public int HataKodu { get; set; }
        public string HataMesaji { get; set; }

        public void FisYukle(string fisNo)
        {
            SerbestUSK kayit = sirket.Oku<SerbestUSK>(Tablo, "UretSon_FisNo=@p0", fisNo).FirstOrDefault();
            if (kayit == null)
                throw new InvalidOperationException("Fiş bulunamadı: " + fisNo);
            foreach (PropertyInfo p in typeof(SerbestUSK).GetProperties().Where(p => p.CanWrite))
                p.SetValue(this, p.GetValue(kayit));
            yuklenenNo = fisNo;
            kalemler.Clear();
            foreach (SerbestUSKKalem kalem in sirket.Oku<SerbestUSKKalem>(KalemTablo, "UretSon_FisNo=@p0 ORDER BY rowid", fisNo))
            {
                kalem.fis = this;
                kalem.kayitli = true;
                kalemler.Add(kalem);
            }
            seriler.Clear();
            fireler.Clear();
            foreach (SerbestUSKSeri seri in sirket.Oku<SerbestUSKSeri>(SeriTablo, "UretSon_FisNo=@p0 ORDER BY rowid", fisNo))
                (seri.KalemNo == 0 ? seriler : kalemler.First(k => k.IncKeyNo == seri.KalemNo).seriler).Add(seri);
            foreach (SerbestUSKFireDetay fire in sirket.Oku<SerbestUSKFireDetay>(FireTablo, "UretSon_FisNo=@p0 ORDER BY rowid", fisNo))
                (fire.KalemNo == 0 ? fireler : kalemler.First(k => k.IncKeyNo == fire.KalemNo).fireler).Add(fire);
        }

        public void IsEmrindenGetir(string isEmriNo)
        {
            SerbestUSKIsEmri isEmri = sirket.Oku<SerbestUSKIsEmri>("TBLSERBESTUSKISEMRI", "IsEmriNo=@p0", isEmriNo).FirstOrDefault();
            if (isEmri == null)
                throw new InvalidOperationException("İş emri bulunamadı: " + isEmriNo);
            UretSon_SipNo = isEmri.IsEmriNo;
            UretSon_Mamul = isEmri.StokKodu;
            UretSon_Miktar = isEmri.Miktar;
            UretSon_Depo = isEmri.DepoKodu;
            UretSon_Tarih = DateTime.Today;
        }

        /// <summary>
        /// Adds an output line for each raw material of the product's recipe, for the receipt's quantity.
        /// </summary>
        public void FisUret()
        {
            foreach (SerbestUSKRecete satir in sirket.Oku<SerbestUSKRecete>("TBLSERBESTUSKRECETE", "MamulKodu=@p0 ORDER BY rowid", UretSon_Mamul))
                kalemler.Add(new SerbestUSKKalem { fis = this, StokKodu = satir.HamKodu, YapKod = satir.YapKod, Miktar = satir.Miktar * UretSon_Miktar, DepoKodu = UretSon_Depo, GC = TGirisCikis.gcCikis });
        }

        public string SonFisNumarasi(string seri)
        {
            int son = sirket.Oku<SerbestUSK>(Tablo, "UretSon_FisNo LIKE @p0", seri + "%")
                .Select(f => { int n; return int.TryParse(f.UretSon_FisNo.Substring(seri.Length), out n) ? n : 0; })
                .DefaultIfEmpty(0).Max();
            return seri + (son + 1).ToString().PadLeft(15 - seri.Length, '0');
        }

        public bool Kaydet()
        {
            HataKodu = 0;
            HataMesaji = null;
            if (string.IsNullOrEmpty(UretSon_Mamul) || string.IsNullOrEmpty(UretSon_FisNo))
                return Hata(1, "Fiş numarası ve mamul kodu boş olamaz.");
            if (yuklenenNo != UretSon_FisNo && sirket.Oku<SerbestUSK>(Tablo, "UretSon_FisNo=@p0", UretSon_FisNo).Count > 0)
                return Hata(2, "Bu numarada bir fiş zaten var: " + UretSon_FisNo);
            if (yuklenenNo == null)
            {
                IncKeyNo = sirket.Oku<SerbestUSK>(Tablo, "").Select(f => f.IncKeyNo).DefaultIfEmpty(0).Max() + 1;
                KayitYapanKul = sirket.KullaniciAdi;
                KayitTarihi = DateTime.Now;
            }
            else
            {
                DuzeltmeYapanKul = sirket.KullaniciAdi;
                DuzeltmeTarihi = DateTime.Now;
            }
            int anahtar = sirket.Oku<SerbestUSKKalem>(KalemTablo, "").Select(k => k.IncKeyNo).DefaultIfEmpty(0).Max();
            kayitSil();
            sirket.Yaz(Tablo, this, "UretSon_FisNo");
            foreach (SerbestUSKKalem kalem in kalemler)
            {
                if (!kalem.kayitli)
                    kalem.IncKeyNo = ++anahtar;
                kalem.kayitli = true;
                kalem.UretSon_FisNo = UretSon_FisNo;
                sirket.Yaz(KalemTablo, kalem);
            }
            foreach (var x in seriler.Select(s => new { Seri = s, KalemNo = 0 }).Concat(kalemler.SelectMany(k => k.seriler, (k, s) => new { Seri = s, KalemNo = k.IncKeyNo })))
            {
                x.Seri.UretSon_FisNo = UretSon_FisNo;
                x.Seri.KalemNo = x.KalemNo;
                sirket.Yaz(SeriTablo, x.Seri);
            }
            foreach (var x in fireler.Select(f => new { Fire = f, KalemNo = 0 }).Concat(kalemler.SelectMany(k => k.fireler, (k, f) => new { Fire = f, KalemNo = k.IncKeyNo })))
            {
                x.Fire.UretSon_FisNo = UretSon_FisNo;
                x.Fire.KalemNo = x.KalemNo;
                sirket.Yaz(FireTablo, x.Fire);
            }
            yuklenenNo = UretSon_FisNo;
            return true;
        }

        private bool Hata(int kod, string mesaj)
        {
            HataKodu = kod;
            HataMesaji = mesaj;
            return false;
        }

        /// <summary>
        /// Deletes the stored receipt the object was loaded from or saved as; nothing for one never stored.
        /// </summary>
        public void kayitSil()
        {
            if (yuklenenNo == null)
                return;
            sirket.Sil<SerbestUSK>(Tablo, "UretSon_FisNo=@p0", yuklenenNo);
            sirket.Sil<SerbestUSKKalem>(KalemTablo, "UretSon_FisNo=@p0", yuklenenNo);
            sirket.Sil<SerbestUSKSeri>(SeriTablo, "UretSon_FisNo=@p0", yuklenenNo);
            sirket.Sil<SerbestUSKFireDetay>(FireTablo, "UretSon_FisNo=@p0", yuklenenNo);
        }

        public int SeriSayisi
        {
            get { return seriler.Count(s => s.Tur == 0); }
        }

        public KalemSeri SeriOku(int index)
        {
            return seriler.Where(s => s.Tur == 0).ElementAt(index);
        }

        public void SeriEkle(string seri1, string seri2, string aciklama1, string aciklama2, double miktar, double miktar2, string seri3, string seri4, string aciklama3, string aciklama4, double sonKulTar)
        {
            seriler.Add(SerbestUSKSeri.Yeni(0, seri1, seri2, aciklama1, aciklama2, miktar, miktar2, seri3, seri4, aciklama3, aciklama4, sonKulTar));
        }

        public int MamulFireSeriSayisi
        {
            get { return seriler.Count(s => s.Tur == 1); }
        }

        public KalemSeri MamulFireSeriOku(int index)
        {
            return seriler.Where(s => s.Tur == 1).ElementAt(index);
        }

        public void MamulFireSeriEkle(string seri1, string seri2, string aciklama1, string aciklama2, double miktar, double miktar2, string seri3, string seri4, string aciklama3, string aciklama4, double sonKulTar)
        {
            seriler.Add(SerbestUSKSeri.Yeni(1, seri1, seri2, aciklama1, aciklama2, miktar, miktar2, seri3, seri4, aciklama3, aciklama4, sonKulTar));
        }

        public int FireDetayCount()
        {
            return fireler.Count;
        }

        public SerbestUSKFireDetay FireDetayGetir(int index)
        {
            return fireler[index];
        }

        public void FireDetayEkle(string fireKodu, double miktar)
        {
            fireler.Add(new SerbestUSKFireDetay { FireKodu = fireKodu, Miktar = miktar });
        }

        public int KalemCount()
        {
            return kalemler.Count;
        }

        public SerbestUSKKalem KalemGetir(int index)
        {
            return kalemler[index];
        }

        /// <summary>
        /// Appends an input line of the item.
        /// </summary>
        public SerbestUSKKalem YeniKalem(string stokKodu)
        {
            SerbestUSKKalem kalem = new SerbestUSKKalem { fis = this, StokKodu = stokKodu, DepoKodu = UretSon_Depo, GC = TGirisCikis.gcGiris };
            kalemler.Add(kalem);
            return kalem;
        }

        public void kalemSil(int index)
        {
            kalemler.RemoveAt(index);
        }

        public int KalemSeriCount(int kalem)
        {
            return kalemler[kalem].seriler.Count;
        }

        public KalemSeri KalemSeriGetir(int kalem, int index)
        {
            return kalemler[kalem].seriler[index];
        }

        public void KalemSeriSil(int kalem, int index)
        {
            kalemler[kalem].seriler.RemoveAt(index);
        }

        public void KalemSeriEkle(int kalem, string seri1, string seri2, string aciklama1, string aciklama2, double miktar, double miktar2, string seri3, string seri4, string aciklama3, string aciklama4, double sonKulTar)
        {
            kalemler[kalem].seriler.Add(SerbestUSKSeri.Yeni(2, seri1, seri2, aciklama1, aciklama2, miktar, miktar2, seri3, seri4, aciklama3, aciklama4, sonKulTar));
        }

        public int KalemFireDetayCount(int kalem)
        {
            return kalemler[kalem].fireler.Count;
        }

        public SerbestUSKFireDetay KalemFireDetayGetir(int kalem, int index)
        {
            return kalemler[kalem].fireler[index];
        }

        public void KalemFireDetaySil(int kalem, int index)
        {
            kalemler[kalem].fireler.RemoveAt(index);
        }

        public void KalemFireDetayEkle(int kalem, string fireKodu, double miktar)
        {
            kalemler[kalem].fireler.Add(new SerbestUSKFireDetay { FireKodu = fireKodu, Miktar = miktar });
        }
    }

    public class SerbestUSKKalem
    {
        internal SerbestUSK fis;
        internal bool kayitli;
        internal readonly List<SerbestUSKSeri> seriler = new List<SerbestUSKSeri>();
        internal readonly List<SerbestUSKFireDetay> fireler = new List<SerbestUSKFireDetay>();

        public string UretSon_FisNo { get; set; }
        public int IncKeyNo { get; set; }
        public string StokKodu { get; set; }
        public string YapKod { get; set; }
        public double Miktar { get; set; }
        public int DepoKodu { get; set; }
        public TGirisCikis GC { get; set; }

        public int Index
        {
            get { return fis.kalemler.IndexOf(this); }
        }
    }

    /// <summary>
    /// A serial as kept: of the header (Tur 0), of the product's scrap (1) or of a line (2, KalemNo
    /// being the line's IncKeyNo).
    /// </summary>
    public class SerbestUSKSeri : KalemSeri
    {
        public string UretSon_FisNo { get; set; }
        public int KalemNo { get; set; }
        public int Tur { get; set; }

        internal static SerbestUSKSeri Yeni(int tur, string seri1, string seri2, string aciklama1, string aciklama2, double miktar, double miktar2, string seri3, string seri4, string aciklama3, string aciklama4, double sonKulTar)
        {
            return new SerbestUSKSeri
            {
                Tur = tur, Seri1 = seri1, Seri2 = seri2, Seri3 = seri3, Seri4 = seri4, Aciklama1 = aciklama1, Aciklama2 = aciklama2,
                ACIKLAMA3 = aciklama3, Aciklama4 = aciklama4, Miktar = miktar, Miktar2 = miktar2, SonKulTar = DateTime.FromOADate(sonKulTar)
            };
        }
    }

    public class SerbestUSKFireDetay
    {
        public string UretSon_FisNo { get; set; }
        public int KalemNo { get; set; }
        public string FireKodu { get; set; }
        public double Miktar { get; set; }
    }

    /// <summary>
    /// Stand-in only: a raw material of a product's recipe (quantity per unit of the product).
    /// </summary>
    public class SerbestUSKRecete
    {
        public string MamulKodu { get; set; }
        public string HamKodu { get; set; }
        public string YapKod { get; set; }
        public double Miktar { get; set; }
    }

    /// <summary>
    /// Stand-in only: a work order.
    /// </summary>
    public class SerbestUSKIsEmri
    {
        public string IsEmriNo { get; set; }
        public string StokKodu { get; set; }
        public double Miktar { get; set; }
        public int DepoKodu { get; set; }
    }
}
