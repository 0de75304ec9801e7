// Part of the engine stand-in (see Kernel.cs): the distribution of a statement line's expense over
// the document lines of its export reference. The stand-in holds those document lines in
// TBLDISTICDAGBELGE (EXPORTREFNO, BelgeNo, KalemSira) with the amount distributed to each.
using System.Collections.Generic;

namespace NetOpenX50
{
    public class DisTicDekMasrafDagitim
    {
        private const string BelgeTablosu = "TBLDISTICDAGBELGE";
        private readonly DisTicMasrafDekontKalem kalem;
        private List<DisTicDekMasrafDagitimBelge> belgeler = new List<DisTicDekMasrafDagitimBelge>();

        internal DisTicDekMasrafDagitim(DisTicMasrafDekontKalem kalem)
        {
            this.kalem = kalem;
        }

        public int MasrafDagitimBelgeAdedi
        {
            get { return belgeler.Count; }
        }

        /// <summary>
        /// Fetches the document lines held for the line's export reference.
        /// </summary>
        public void BelgeleriGetir()
        {
            belgeler = kalem.Sirket.Oku<DisTicDekMasrafDagitimBelge>(BelgeTablosu, "EXPORTREFNO=@p0", kalem.EXPORTREFNO);
        }

        public DisTicDekMasrafDagitimBelge get_MasrafDagitimBelge(int index)
        {
            return belgeler[index];
        }

        /// <summary>
        /// The engine computes the shares here; the stand-in keeps the amounts set on the documents.
        /// </summary>
        public void DagitimHesapla()
        {
        }

        internal void Kaydet()
        {
            foreach (DisTicDekMasrafDagitimBelge belge in belgeler)
                kalem.Sirket.Yaz(BelgeTablosu, belge, "EXPORTREFNO", "BelgeNo", "KalemSira");
        }
    }

    public class DisTicDekMasrafDagitimBelge
    {
        public string EXPORTREFNO { get; set; }
        public string BelgeNo { get; set; }
        public int KalemSira { get; set; }
        public double DagitimTutari { get; set; }
    }
}
