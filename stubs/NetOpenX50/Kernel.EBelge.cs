// Part of the engine stand-in (see Kernel.cs): the e-document object. It keeps the documents it
// saves in TBLEBELGE and the requests it is asked (query, customer update, cancellation) in
// TBLEBELGEISTEK; the exchange with the tax authority is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public EBelge yeniEBelge(Sirket sirket, TEBelgeTip tip)
        {
            return new EBelge(sirket, tip);
        }
    }

    public enum TEBelgeTip
    {
        ebtEFatura = 0,
        ebtEArsiv = 1
    }

    /// <summary>
    /// Incoming or outgoing box.
    /// </summary>
    public enum TEBelgeKutuTip
    {
        ebkGelen = 0,
        ebkGiden = 1
    }

    /// <summary>
    /// The kind of document an e-document is sent for.
    /// </summary>
    public enum TEBelgeBelgeTip
    {
        ebbFatura = 0,
        ebbIrsaliye = 1
    }

    public enum TEBelgeYanitTip
    {
        ebyKabul = 0,
        ebyRet = 1
    }

    public class EBelge
    {
        public const string Tablo = "TBLEBELGE";
        public const string IstekTablosu = "TBLEBELGEISTEK";

        private readonly Sirket sirket;
        private readonly List<EBelgeYanitKalem> yanitKalemleri = new List<EBelgeYanitKalem>();

        public EBelge()
        {
        }

        internal EBelge(Sirket sirket, TEBelgeTip tip)
        {
            this.sirket = sirket;
            Tip = tip;
        }

        public TEBelgeTip Tip { get; set; }
        public string BelgeNo { get; set; }
        public string CariKod { get; set; }
        public TEBelgeBelgeTip BelgeTipi { get; set; }
        public bool Ihracat { get; set; }

        public void kayitYeni()
        {
            sirket.Yaz(Tablo, this, "Tip", "BelgeNo");
        }

        public string EBelgeGoruntuleme(string gibBelgeNo, string htmlPath, TEBelgeKutuTip kutuTipi, string zarfId)
        {
            EBelge belge = sirket.Oku<EBelge>(Tablo, "Tip = @p0 AND BelgeNo = @p1", Tip, gibBelgeNo).FirstOrDefault();
            if (belge == null)
                throw new InvalidOperationException(gibBelgeNo + " numaralı e-belge bulunamadı.");
            string metin = string.Format("{0} {1} {2} {3}", belge.Tip, belge.BelgeNo, belge.CariKod, belge.BelgeTipi);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(metin));
        }

        /// <summary>
        /// Sends the kept document with the export flag set on this object; false when it is not kept.
        /// </summary>
        public bool EBelgeGonderme(string belgeNo, string cariKod, TEBelgeBelgeTip belgeTipi)
        {
            EBelge belge = sirket.Oku<EBelge>(Tablo, "Tip = @p0 AND BelgeNo = @p1 AND CariKod = @p2 AND BelgeTipi = @p3", Tip, belgeNo, cariKod, belgeTipi).FirstOrDefault();
            if (belge == null)
                return false;
            belge.Ihracat = Ihracat;
            sirket.Yaz(Tablo, belge, "Tip", "BelgeNo");
            return true;
        }

        public void EBelgeSorgula(DateTime baslangic, DateTime bitis, TEBelgeKutuTip kutuTipi, bool tumSubeler)
        {
            IstekYaz("Sorgula", string.Format("{0:yyyy-MM-dd} {1:yyyy-MM-dd} {2} {3}", baslangic, bitis, kutuTipi, tumSubeler));
        }

        public void EBelgeCariGuncelle()
        {
            IstekYaz("CariGuncelle", "");
        }

        public void IptalFaturasiOlustur()
        {
            IstekYaz("IptalFaturasi", BelgeNo);
        }

        public EBelgeYanitKalem EBelgeYanitKalemYeni()
        {
            EBelgeYanitKalem kalem = new EBelgeYanitKalem();
            yanitKalemleri.Add(kalem);
            return kalem;
        }

        public string EBelgeKalemKabul(string gibBelgeNo)
        {
            return gibBelgeNo + ": " + string.Join(", ", yanitKalemleri.Select(k => k.Sira + " " + k.YanitTip + (string.IsNullOrEmpty(k.Aciklama) ? "" : " " + k.Aciklama)));
        }

        public string EBelgeKabulRet(string gibBelgeNo, TEBelgeYanitTip yanitTip)
        {
            return gibBelgeNo + ": " + yanitTip;
        }

        private void IstekYaz(string islem, string ayrinti)
        {
            sirket.Yaz(IstekTablosu, new EBelgeIstek { Tip = Tip, Islem = islem, Ayrinti = ayrinti });
        }
    }

    public class EBelgeYanitKalem
    {
        public int Sira { get; set; }
        public TEBelgeYanitTip YanitTip { get; set; }
        public string Aciklama { get; set; }
    }

    /// <summary>
    /// A request the e-document object was asked, as kept in TBLEBELGEISTEK.
    /// </summary>
    public class EBelgeIstek
    {
        public TEBelgeTip Tip { get; set; }
        public string Islem { get; set; }
        public string Ayrinti { get; set; }
    }
}
