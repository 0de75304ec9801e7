// Part of the engine stand-in (see Kernel.cs): cheque and note batches.
namespace NetOpenX50
{
    public partial class Kernel
    {
        public CekSenetAna yeniCekSenAna(Sirket sirket, CekSenTipi tip)
        {
            return new CekSenetAna(sirket, tip);
        }
    }
}
