// Part of the engine stand-in (see Kernel.cs): one cheque or note of a batch, kept as a row of the
// batch type's table (TBLMCEK, TBLMSEN, TBLBCEK, TBLBSEN) under its number SC_NO.
using System;

namespace NetOpenX50
{
    public class CekSenet
    {
        public string SC_NO { get; set; }
        public string SC_ALB_NO { get; set; }
        public string SC_VERB_NO { get; set; }
        public DateTime SC_VADE { get; set; }
        public double SC_TUTAR { get; set; }
    }
}
