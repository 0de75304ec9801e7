// Part of the engine stand-in (see Kernel.cs): a cheque/note batch. Its documents go to the table of
// its type, with the batch number in SC_ALB_NO (main portfolio) or SC_VERB_NO (bank).
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public enum CekSenTipi
    {
        CekAnaBordro = 0,
        SenetAnaBordro = 1,
        CekBankaBordro = 2,
        SenetBankaBordro = 3
    }

    /// <summary>
    /// How EvraklariKaydet saves the documents; the stand-in saves every kind alike.
    /// </summary>
    public enum CekSenEvrakKaydetmeTip
    {
        Kaydet = 0
    }

    public class CekSenetAna
    {
        private readonly Sirket sirket;
        private readonly string tablo;
        private readonly string noKolonu;
        private readonly List<CekSenet> evraklar = new List<CekSenet>();
        private string kosul = "";
        private CekSenet kayit;

        public CekSenetAna(Sirket sirket, CekSenTipi tip)
        {
            this.sirket = sirket;
            tablo = new[] { "TBLMCEK", "TBLMSEN", "TBLBCEK", "TBLBSEN" }[(int)tip];
            noKolonu = tip == CekSenTipi.CekAnaBordro || tip == CekSenTipi.SenetAnaBordro ? "SC_ALB_NO" : "SC_VERB_NO";
        }

        public bool TransactSupport { get; set; }

        public string BordroNo { get; set; }

        public bool OtoNumaraGetir { get; set; }

        public CekSenet EvrakYeni()
        {
            CekSenet evrak = new CekSenet();
            evraklar.Add(evrak);
            return evrak;
        }

        /// <summary>
        /// Saves the new documents under the batch number: the next free one when OtoNumaraGetir is
        /// set, otherwise BordroNo.
        /// </summary>
        public void EvraklariKaydet(CekSenEvrakKaydetmeTip tip)
        {
            string no = BordroNo;
            if (OtoNumaraGetir)
            {
                int sayi, enBuyuk = 0;
                foreach (CekSenet evrak in sirket.Oku<CekSenet>(tablo, ""))
                    if (int.TryParse(Numara(evrak), out sayi) && sayi > enBuyuk)
                        enBuyuk = sayi;
                no = (enBuyuk + 1).ToString();
            }
            foreach (CekSenet evrak in evraklar)
            {
                if (noKolonu == "SC_ALB_NO") evrak.SC_ALB_NO = no; else evrak.SC_VERB_NO = no;
                sirket.Yaz(tablo, evrak, "SC_NO");
            }
            evraklar.Clear();
        }

        public bool kayitOku(TOkumaTipi tip, string kosul)
        {
            if (tip == TOkumaTipi.prwAlternateKey)
                this.kosul = kosul;
            kayit = sirket.Oku<CekSenet>(tablo, this.kosul).FirstOrDefault();
            return kayit != null;
        }

        /// <summary>
        /// Deletes the batch of the record read last.
        /// </summary>
        public void kayitSil()
        {
            if (kayit == null)
                throw new InvalidOperationException("Silinecek kayıt okunmadı.");
            sirket.Sil<CekSenet>(tablo, noKolonu + "=@p0", Numara(kayit));
            kayit = null;
        }

        private string Numara(CekSenet evrak)
        {
            return noKolonu == "SC_ALB_NO" ? evrak.SC_ALB_NO : evrak.SC_VERB_NO;
        }
    }
}
