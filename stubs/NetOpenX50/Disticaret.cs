// Part of the engine stand-in (see Kernel.cs): foreign trade, which hands out expense statements.
namespace NetOpenX50
{
    public enum DisTicTipi
    {
        Ihracat = 0,
        Alis = 1
    }

    public class Disticaret
    {
        private readonly Sirket sirket;

        public Disticaret(Sirket sirket)
        {
            this.sirket = sirket;
        }

        public DisTicMasrafDekont YeniMasrafDekont(DisTicTipi tip)
        {
            return new DisTicMasrafDekont(sirket, tip);
        }
    }
}
