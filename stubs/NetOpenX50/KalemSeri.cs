// Part of the engine stand-in (see Kernel.cs): a serial of a document line.
using System;

namespace NetOpenX50
{
    public class KalemSeri
    {
        public string Seri1 { get; set; }
        public string Seri2 { get; set; }
        public string Seri3 { get; set; }
        public string Seri4 { get; set; }
        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public string ACIKLAMA3 { get; set; }
        public string Aciklama4 { get; set; }
        public double Miktar { get; set; }
        public double Miktar2 { get; set; }
        public DateTime SonKulTar { get; set; }
        public int HareketTip { get; set; }
    }
}
