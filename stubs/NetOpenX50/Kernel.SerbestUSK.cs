// Part of the engine stand-in (see Kernel.cs): the factory of finished-goods receipts with changes.
namespace NetOpenX50
{
    public partial class Kernel
    {
        public SerbestUSK yeniSerbestUSK(Sirket sirket)
        {
            return new SerbestUSK { sirket = sirket };
        }
    }
}
