// Part of the engine stand-in (see Kernel.cs): invoices, waybills and orders. A saved document
// keeps its header in TBLFATUIRS (orders: TBLSIPAMAS) and its lines in TBLSTHAR (orders:
// TBLSIPATRA), the lines with the number, type code and customer the service's list query filters
// on and, as their serials and notes, the document's type (FaturaTip); serials in TBLSERITRA, line
// notes and assortments in TBLSTHAREK, e-waybill details in TBLEIRSEK, market-hall costs in
// TBLHALFATEK and quick receipts in TBLHIZLITAHSILAT. Whether a customer takes e-invoices is read
// from TBLCASABIT (Kod, EFaturaCari). Numbers come from the documents held; prices, taxes and other
// computations are not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public Fatura yeniFatura(Sirket sirket, TFaturaTip faturaTip)
        {
            return new Fatura(sirket, faturaTip);
        }
    }

    public enum TFaturaTip
    {
        ftSFat = 1,
        ftAFat = 2,
        ftDepo = 5,
        ftLokalDepo = 6,
        ftSiparis = 9,
        ftAmbarG = 15,
        ftAmbarC = 16
    }

    public enum TFatKalemIskTipi
    {
    }

    public interface IKalemDetay
    {
    }

    public class Fatura
    {
        private readonly Sirket sirket;
        private readonly TFaturaTip faturaTip;
        private FatUst ust;
        private EIrsEkBilgi eIrsBilgi;
        private HalFaturasiEkBilgiler halBilgi;
        private readonly List<HizliTahsilat> tahsilatlar = new List<HizliTahsilat>();

        public Fatura(Sirket sirket, TFaturaTip faturaTip)
        {
            this.sirket = sirket;
            this.faturaTip = faturaTip;
            ust = new FatUst { Tip = faturaTip, Sirket = sirket };
            Kalem = new List<FatKalem>();
        }

        public TFaturaTip FaturaTip
        {
            get { return faturaTip; }
        }
        public bool TransactSupport { get; set; }
        public bool EPostaGonderilsin { get; set; }
        public bool KasayaIslenmesin { get; set; }
        public bool KosulluHesapla { get; set; }

        /// <summary>
        /// The lines; the engine's indexed Kalem[i].
        /// </summary>
        public List<FatKalem> Kalem { get; private set; }

        public int KalemAdedi
        {
            get { return Kalem.Count; }
        }

        /// <summary>
        /// The key of a saved document's lines, serials and notes: number, customer and type.
        /// </summary>
        private const string KalemAnahtari = "STra_FATIRSNO=@p0 AND STra_ACIK=@p1 AND FaturaTip=@p2";

        private string BaslikTablosu
        {
            get { return FaturaTip == TFaturaTip.ftSiparis ? "TBLSIPAMAS" : "TBLFATUIRS"; }
        }

        private string KalemTablosu
        {
            get { return FaturaTip == TFaturaTip.ftSiparis ? "TBLSIPATRA" : "TBLSTHAR"; }
        }

        /// <summary>
        /// The type code (STra_FTIRSIP) and C_Yedek6 mark of the lines: depot transfers "8" with no
        /// mark, local ones "8" and "D", warehouse entries and exits "" and "X", the rest their
        /// type's number and the line's own C_Yedek6.
        /// </summary>
        private string KalemIsareti(out bool isaretli, out string yedek6)
        {
            yedek6 = null;
            isaretli = true;
            switch (FaturaTip)
            {
                case TFaturaTip.ftDepo:
                    return "8";
                case TFaturaTip.ftLokalDepo:
                    yedek6 = "D";
                    return "8";
                case TFaturaTip.ftAmbarG:
                case TFaturaTip.ftAmbarC:
                    yedek6 = "X";
                    return "";
                default:
                    isaretli = false;
                    return ((int)FaturaTip).ToString();
            }
        }

        public FatUst Ust()
        {
            return ust;
        }

        public FatKalem kalemYeni(string stokKodu)
        {
            FatKalem kalem = new FatKalem { StokKodu = stokKodu };
            Kalem.Add(kalem);
            return kalem;
        }

        public HizliTahsilat tahsilatYeni()
        {
            HizliTahsilat tahsilat = new HizliTahsilat();
            tahsilatlar.Add(tahsilat);
            return tahsilat;
        }

        public EIrsEkBilgi EIrsUstBilgileriOku()
        {
            if (eIrsBilgi == null)
                eIrsBilgi = (string.IsNullOrEmpty(ust.GIB_FATIRS_NO) ? null : sirket.Oku<EIrsEkBilgi>("TBLEIRSEK", "GIB_FATIRS_NO=@p0", ust.GIB_FATIRS_NO).FirstOrDefault()) ?? new EIrsEkBilgi();
            return eIrsBilgi;
        }

        public HalFaturasiEkBilgiler HalFaturasiEkYeni()
        {
            halBilgi = new HalFaturasiEkBilgiler();
            return halBilgi;
        }

        public HalFaturasiEkBilgiler HalFaturasiEkBilgiOku()
        {
            if (halBilgi == null)
                halBilgi = sirket.Oku<HalFaturasiEkBilgiler>("TBLHALFATEK", "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", ust.FATIRS_NO, ust.CariKod, FaturaTip).FirstOrDefault() ?? new HalFaturasiEkBilgiler();
            return halBilgi;
        }

        /// <summary>
        /// The engine computes prices and taxes here; the stand-in computes nothing.
        /// </summary>
        public void HesaplamalariYap()
        {
        }

        /// <summary>
        /// Reads the header of the document; fails when there is none.
        /// </summary>
        public void OkuUst(string belgeNo, string cariKod)
        {
            FatUst okunan = sirket.Oku<FatUst>(BaslikTablosu, "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", belgeNo, cariKod, FaturaTip).FirstOrDefault();
            if (okunan == null)
                throw new InvalidOperationException(string.Format("Belge bulunamadı: {0} {1} {2}", FaturaTip, belgeNo, cariKod));
            okunan.Sirket = sirket;
            ust = okunan;
            eIrsBilgi = null;
            halBilgi = null;
        }

        /// <summary>
        /// Reads the lines of the header read, with their serials.
        /// </summary>
        public void OkuKalem()
        {
            Kalem = sirket.Oku<FatKalem>(KalemTablosu, KalemAnahtari + " ORDER BY Sira", ust.FATIRS_NO, ust.CariKod, FaturaTip);
            foreach (FatKalem kalem in Kalem)
                kalem.Seriler = sirket.Oku<SeriKaydi>("TBLSERITRA", KalemAnahtari + " AND Sira=@p3", ust.FATIRS_NO, ust.CariKod, FaturaTip, kalem.Sira).ToList<KalemSeri>();
        }

        /// <summary>
        /// Saves the new document; fails without a number or when the number is held.
        /// </summary>
        public void kayitYeni()
        {
            if (string.IsNullOrEmpty(ust.FATIRS_NO))
                throw new InvalidOperationException("Belge numarası verilmedi.");
            if (sirket.Oku<FatUst>(BaslikTablosu, "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", ust.FATIRS_NO, ust.CariKod, FaturaTip).Count > 0)
                throw new InvalidOperationException("Bu numarada belge var: " + ust.FATIRS_NO);
            ust.Tip = FaturaTip;
            if (ust.EIrsaliye && string.IsNullOrEmpty(ust.GIB_FATIRS_NO))
                ust.GIB_FATIRS_NO = ust.FATIRS_NO;
            sirket.Yaz(BaslikTablosu, ust);

            bool isaretli;
            string yedek6;
            string tipKodu = KalemIsareti(out isaretli, out yedek6);
            for (int i = 0; i < Kalem.Count; i++)
            {
                FatKalem kalem = Kalem[i];
                kalem.STra_FATIRSNO = ust.FATIRS_NO;
                kalem.STra_ACIK = ust.CariKod;
                kalem.STra_FTIRSIP = tipKodu;
                kalem.FaturaTip = FaturaTip;
                if (isaretli)
                    kalem.C_Yedek6 = yedek6;
                if (kalem.Sira == 0)
                    kalem.Sira = i + 1;
                sirket.Yaz(KalemTablosu, kalem);
                foreach (SeriKaydi seri in kalem.Seriler)
                {
                    seri.STra_FATIRSNO = ust.FATIRS_NO;
                    seri.STra_ACIK = ust.CariKod;
                    seri.STra_FTIRSIP = tipKodu;
                    seri.FaturaTip = FaturaTip;
                    seri.Sira = kalem.Sira;
                    sirket.Yaz("TBLSERITRA", seri);
                }
                foreach (KalemEki ek in kalem.Ekler)
                {
                    ek.STra_FATIRSNO = ust.FATIRS_NO;
                    ek.STra_ACIK = ust.CariKod;
                    ek.STra_FTIRSIP = tipKodu;
                    ek.FaturaTip = FaturaTip;
                    ek.Sira = kalem.Sira;
                    sirket.Yaz("TBLSTHAREK", ek);
                }
            }
            if (ust.EIrsaliye && eIrsBilgi != null)
            {
                eIrsBilgi.GIB_FATIRS_NO = ust.GIB_FATIRS_NO;
                sirket.Yaz("TBLEIRSEK", eIrsBilgi, "GIB_FATIRS_NO");
            }
            if (halBilgi != null)
            {
                halBilgi.Belgeye(ust);
                sirket.Yaz("TBLHALFATEK", halBilgi);
            }
            foreach (HizliTahsilat tahsilat in tahsilatlar)
            {
                tahsilat.Belgeye(ust);
                sirket.Yaz("TBLHIZLITAHSILAT", tahsilat);
            }
        }

        /// <summary>
        /// Deletes the document read, with everything saved with it.
        /// </summary>
        public void kayitSil()
        {
            object[] belge = { ust.FATIRS_NO, ust.CariKod, FaturaTip };
            sirket.Sil<FatUst>(BaslikTablosu, "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", belge);
            sirket.Sil<HalFaturasiEkBilgiler>("TBLHALFATEK", "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", belge);
            sirket.Sil<HizliTahsilat>("TBLHIZLITAHSILAT", "FATIRS_NO=@p0 AND CariKod=@p1 AND Tip=@p2", belge);
            sirket.Sil<FatKalem>(KalemTablosu, KalemAnahtari, belge);
            sirket.Sil<SeriKaydi>("TBLSERITRA", KalemAnahtari, belge);
            sirket.Sil<KalemEki>("TBLSTHAREK", KalemAnahtari, belge);
            if (ust.EIrsaliye)
                sirket.Sil<EIrsEkBilgi>("TBLEIRSEK", "GIB_FATIRS_NO=@p0", ust.GIB_FATIRS_NO);
        }

        /// <summary>
        /// The next number of the series among the documents of this type.
        /// </summary>
        public string YeniNumara(string seri)
        {
            return Sonraki(seri ?? "", 15);
        }

        /// <summary>
        /// The next e-invoice number: series, year and a nine-digit sequence.
        /// </summary>
        public string YeniEfaturaNumara(string seri)
        {
            return Sonraki((seri ?? "") + DateTime.Today.Year, 16);
        }

        private string Sonraki(string onEk, int uzunluk)
        {
            string son = sirket.Oku<FatUst>(BaslikTablosu, "Tip=@p0 AND FATIRS_NO LIKE @p1", FaturaTip, onEk + "%")
                .Select(u => u.FATIRS_NO).Where(no => no.Length == uzunluk && no.Substring(onEk.Length).All(char.IsDigit))
                .OrderBy(no => no, StringComparer.Ordinal).LastOrDefault();
            return son != null ? NoArtiBir(son) : onEk + "1".PadLeft(Math.Max(uzunluk - onEk.Length, 1), '0');
        }

        /// <summary>
        /// The number with its trailing digits incremented, keeping their width.
        /// </summary>
        public string NoArtiBir(string no)
        {
            int i = no.Length;
            while (i > 0 && char.IsDigit(no[i - 1]))
                i--;
            string rakamlar = no.Substring(i);
            return no.Substring(0, i) + ((rakamlar.Length == 0 ? 0 : long.Parse(rakamlar)) + 1).ToString().PadLeft(rakamlar.Length, '0');
        }

        /// <summary>
        /// The document read, as a plain HTML page titled with the design code.
        /// </summary>
        public string GetFaturaHTML(string kod)
        {
            StringBuilder html = new StringBuilder("<html><head><title>" + WebUtility.HtmlEncode(kod) + "</title></head><body><h1>" +
                WebUtility.HtmlEncode(ust.FATIRS_NO) + "</h1><p>" + WebUtility.HtmlEncode(ust.CariKod) + "</p><table>");
            foreach (FatKalem kalem in Kalem)
                html.Append("<tr><td>" + WebUtility.HtmlEncode(kalem.StokKodu) + "</td><td>" + kalem.STra_GCMIK + "</td><td>" + kalem.STra_NF + "</td></tr>");
            return html.Append("</table></body></html>").ToString();
        }
    }

    /// <summary>
    /// Key of a document: number, customer and type.
    /// </summary>
    public class BelgeKaydi
    {
        public string FATIRS_NO { get; set; }
        public string CariKod { get; set; }
        public TFaturaTip Tip { get; set; }

        internal void Belgeye(BelgeKaydi belge)
        {
            FATIRS_NO = belge.FATIRS_NO;
            CariKod = belge.CariKod;
            Tip = belge.Tip;
        }
    }

    public class FatUst : BelgeKaydi
    {
        internal Sirket Sirket;

        public int TIPI { get; set; }
        public bool EIrsaliye { get; set; }
        public string GIB_FATIRS_NO { get; set; }
        public int HalFaturasi { get; set; }
        public double FAT_ALTM2 { get; set; }
        public double KDV1O { get; set; }
        public double KDV1T { get; set; }
        public double KDV2O { get; set; }
        public double KDV2T { get; set; }
        public double KDV3O { get; set; }
        public double KDV3T { get; set; }
        public double KDV4O { get; set; }
        public double KDV4T { get; set; }
        public double KDV5O { get; set; }
        public double KDV5T { get; set; }
        public string Acik1 { get; set; }
        public string Acik2 { get; set; }
        public string Acik3 { get; set; }

        public bool EfaturaCarisiMi
        {
            get { return Sirket.Oku<CariKart>("TBLCASABIT", "Kod=@p0", CariKod).Any(c => c.EFaturaCari); }
        }
    }

    internal class CariKart
    {
        public string Kod { get; set; }
        public bool EFaturaCari { get; set; }
    }

    public class EIrsEkBilgi
    {
        public string GIB_FATIRS_NO { get; set; }
        public string PLAKA { get; set; }
        public string SOFOR_ADI { get; set; }
        public DateTime SEVK_TARIHI { get; set; }
    }

    public class HalFaturasiEkBilgiler : BelgeKaydi
    {
        public double Komisyon { get; set; }
        public double Rusum { get; set; }
        public double Hamaliye { get; set; }
    }

    public class HizliTahsilat : BelgeKaydi
    {
        public string KasaKodu { get; set; }
        public double Tutar { get; set; }
        public string Aciklama { get; set; }
    }
}
