using System.Collections.Generic;

namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// Header of a document in the companion service's JSON.
    /// </summary>
    public class Ust
    {
        public CariJson Cari { get; set; }
        public string FatIrs_No { get; set; }
        /// <summary>
        /// Series a document sent without a number is numbered from.
        /// </summary>
        public string Seri { get; set; }
        public int TIPI { get; set; }
        public bool EIrsaliye { get; set; }
        public string GIB_FATIRS_NO { get; set; }
        public int HalFaturasi { get; set; }
        public double FAT_ALTM2 { get; set; }
        /// <summary>
        /// The five KDV pairs in order: Oran the rate, Deger the amount.
        /// </summary>
        public List<KDVDetay> KDV { get; set; }
    }
}
