// Part of the engine stand-in (see Kernel.cs): how kayitOku positions on a record.
namespace NetOpenX50
{
    public enum TOkumaTipi
    {
        /// <summary>
        /// The first record that meets the condition; the condition stays for later reads.
        /// </summary>
        prwAlternateKey = 0,

        /// <summary>
        /// The first record that meets the condition given last.
        /// </summary>
        prwFirst = 1
    }
}
