// Part of the engine stand-in (see Kernel.cs): foreign trade.
namespace NetOpenX50
{
    public partial class Kernel
    {
        public Disticaret yeniDisTicaret(Sirket sirket)
        {
            return new Disticaret(sirket);
        }
    }
}
