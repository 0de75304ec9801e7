// Stand-in for the ERP engine's COM library (NetOpenX50), which cannot be had here. It offers the
// types and members the service calls and keeps what it records in the company's SQLite database
// (see Sirket). It does not rebuild the engine's own computations. Other pieces of the engine
// (invoices, cheques, ...) add their factories to Kernel in files of their own.
using System;
using System.Collections.Generic;

namespace NetOpenX50
{
    public partial class Kernel
    {
        /// <summary>
        /// Stand-in only: rights listed here are refused by KullaniciHakKontrol; every other right
        /// is granted. Tests add to it to see a refusal.
        /// </summary>
        public static readonly HashSet<Tuple<int, int, TNXHakTipi>> StandInReddedilenHaklar = new HashSet<Tuple<int, int, TNXHakTipi>>();

        public string Version
        {
            get { return typeof(Kernel).Assembly.GetName().Version + " (stand-in)"; }
        }

        /// <summary>
        /// The licence is never granted by the stand-in.
        /// </summary>
        public string GetLicInfo(string keyInfo)
        {
            throw new InvalidOperationException("Lisans doğrulanamadı: lisans sunucusuna ulaşılamıyor.");
        }

        public void FreeDorlevelLibrary()
        {
        }

        /// <summary>
        /// Opens the company whose records live in the given SQLite database file, creating the
        /// tables it lacks.
        /// </summary>
        public Sirket yeniSirket(string veritabaniDosyasi, string kullaniciAdi)
        {
            Sirket sirket = new Sirket(veritabaniDosyasi, kullaniciAdi);
            sirket.TablolariOlustur();
            return sirket;
        }

        /// <summary>
        /// The engine's answer to a rights question: may the company's user use the program of the
        /// module with the given right.
        /// </summary>
        public bool KullaniciHakKontrol(Sirket sirket, int modul, int program, TNXHakTipi hakTipi)
        {
            lock (StandInReddedilenHaklar)
                return !StandInReddedilenHaklar.Contains(Tuple.Create(modul, program, hakTipi));
        }
    }

    public class KernelClass : Kernel
    {
    }

    public enum TNXHakTipi
    {
        hkOku = 0,
        Okuma = 0,
        EKRAN_DEGISTIRME = 2,
        Listeleme = 3
    }
}
