// Part of the engine stand-in (see Kernel.cs): a line of a foreign-trade expense statement.
namespace NetOpenX50
{
    public class DisTicMasrafDekontKalem
    {
        private DisTicDekMasrafDagitim masrafDagitim;

        internal Sirket Sirket;

        public int DIS_TIC_TIPI { get; set; }
        public int DekontNo { get; set; }
        public int Sira { get; set; }
        public string MasrafKodu { get; set; }
        public double Tutar { get; set; }
        public string Aciklama { get; set; }
        public string EXPORTREFNO { get; set; }

        public DisTicDekMasrafDagitim MasrafDagitim
        {
            get { return masrafDagitim ?? (masrafDagitim = new DisTicDekMasrafDagitim(this)); }
        }
    }
}
