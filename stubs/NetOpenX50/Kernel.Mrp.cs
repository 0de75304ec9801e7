// Part of the engine stand-in (see Kernel.cs): costs and planning. The balancing lists are the open
// records the company database holds (TBLTALEPDENGELEME, TBLISEMRIDENGELEME, TBLSIPARISDENGELEME)
// that match the parameters; saving marks the selected ones balanced and lists them as results.
// The cost run, the requirement plan and the MRP run only record that they ran, with their
// parameters (TBLURUNMALZEMEMALIYET, TBLMRPGEREKSINIMPLAN, TBLMRPCALISMA); nothing is computed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public object yeniMaliyet(Sirket sirket, TMaliyetTipi maliyetTipi)
        {
            return new UrunMalzemeMaliyet { Sirket = sirket };
        }

        public Mrp yeniMrp(Sirket sirket)
        {
            return new Mrp(sirket);
        }
    }

    public enum TMaliyetTipi
    {
        UrunMalzemeMaliyeti = 0
    }

    public class UrunMalzemeMaliyet
    {
        internal Sirket Sirket { get; set; }
        public bool TransactSupport { get; set; }
        public string StokKodu { get; set; }
        public string GrupKodu { get; set; }
        public string KOD1 { get; set; }
        public string KOD2 { get; set; }
        public string Kod3 { get; set; }
        public string Kod4 { get; set; }
        public string Kod5 { get; set; }
        public bool SubelerDahil { get; set; }
        public string SQLWhereClause { get; set; }
        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }
        public bool SatIadeDonemORtFiyDegerlen { get; set; }
        public int SafhaAdedi { get; set; }

        public void Calistir()
        {
            Sirket.Yaz("TBLURUNMALZEMEMALIYET", this);
        }
    }

    public class NetStrList
    {
        internal readonly List<string> Satirlar = new List<string>();

        public void Add(string satir)
        {
            Satirlar.Add(satir);
        }
    }

    public class NetStrListClass : NetStrList
    {
    }

    public class MrpGereksinimPlanOlusturPrm
    {
        public string StokKodu { get; set; }
        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }
    }

    public class MrpGereksinimPlanOlusturPrmClass : MrpGereksinimPlanOlusturPrm
    {
    }

    /// <summary>
    /// Stand-in only: the record of an MRP run.
    /// </summary>
    public class MrpCalisma
    {
        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }
        public string Sirketler { get; set; }
    }

    /// <summary>
    /// Stand-in only: what the three balancing parameters share, a stock code and a delivery date
    /// range (each left out when not set).
    /// </summary>
    public class DengelemePrm
    {
        public string StokKodu { get; set; }
        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }

        internal bool Kapsar(DengelemeSonuc kayit)
        {
            return !kayit.Dengelendi && (string.IsNullOrEmpty(StokKodu) || kayit.StokKodu == StokKodu)
                && (BasTarih == default(DateTime) || kayit.TeslimTarihi >= BasTarih)
                && (BitTarih == default(DateTime) || kayit.TeslimTarihi <= BitTarih);
        }
    }

    public class TalepDengelemePrm : DengelemePrm { }
    public class TalepDengelemePrmClass : TalepDengelemePrm { }
    public class IsEmriDengelemePrm : DengelemePrm { }
    public class IsEmriDengelemePrmClass : IsEmriDengelemePrm { }
    public class SiparisDengelemePrm : DengelemePrm { }
    public class SiparisDengelemePrmClass : SiparisDengelemePrm { }

    /// <summary>
    /// Stand-in only: what the three balancing records share.
    /// </summary>
    public class DengelemeSonuc
    {
        public string SiparisNo { get; set; }
        public string StokKodu { get; set; }
        public DateTime TeslimTarihi { get; set; }
        public bool Secim { get; set; }
        /// <summary>
        /// False while the record is open; set when it is balanced.
        /// </summary>
        public bool Dengelendi { get; set; }
    }

    public class TalepDengelemeSonuc : DengelemeSonuc
    {
        public int SipKont { get; set; }
        public string SaticiKodu { get; set; }
    }

    public class SiparisDengelemeSonuc : DengelemeSonuc
    {
        public int SipKont { get; set; }
        public string SaticiKodu { get; set; }
        public string SaticiIsim { get; set; }
        public string StokIsim { get; set; }
        public string IslemTipi { get; set; }
        public DateTime EskiTeslimTarihi { get; set; }
        public double EskiMiktar { get; set; }
        public double Miktar { get; set; }
        public int DepoKodu { get; set; }
        public bool RevizeEdildi { get; set; }
        public TDengelemeGuncellenecekSaha GuncellenecekSaha { get; set; }
        public string YeniMusSipNo { get; set; }
        public string EskiMusSipNo { get; set; }
        public int YeniMusSipKont { get; set; }
        public int EskiMusSipKont { get; set; }
    }

    public enum TDengelemeGuncellenecekSaha
    {
    }

    public class IsEmriDengelemeSonuc : DengelemeSonuc
    {
    }

    public class Mrp
    {
        private readonly Sirket sirket;
        private readonly Dengeleme<TalepDengelemeSonuc> talep;
        private readonly Dengeleme<IsEmriDengelemeSonuc> isEmri;
        private readonly Dengeleme<SiparisDengelemeSonuc> siparis;

        internal Mrp(Sirket sirket)
        {
            this.sirket = sirket;
            talep = new Dengeleme<TalepDengelemeSonuc>(sirket, "TBLTALEPDENGELEME", "SiparisNo", "SipKont", "SaticiKodu", "StokKodu", "TeslimTarihi");
            isEmri = new Dengeleme<IsEmriDengelemeSonuc>(sirket, "TBLISEMRIDENGELEME", "SiparisNo", "StokKodu", "TeslimTarihi");
            siparis = new Dengeleme<SiparisDengelemeSonuc>(sirket, "TBLSIPARISDENGELEME", "SiparisNo", "SipKont", "SaticiKodu", "StokKodu", "TeslimTarihi");
        }

        public DateTime BasTarih { get; set; }
        public DateTime BitTarih { get; set; }
        public NetStrList SirketListesi { get; set; }

        public void MGPCalistir()
        {
            sirket.Yaz("TBLMRPCALISMA", new MrpCalisma { BasTarih = BasTarih, BitTarih = BitTarih, Sirketler = SirketListesi == null ? "" : string.Join(",", SirketListesi.Satirlar) });
        }

        public void GereksinimPlanlamaOlustur(MrpGereksinimPlanOlusturPrm prm)
        {
            sirket.Yaz("TBLMRPGEREKSINIMPLAN", prm);
        }

        public void TalepDengelemeListesiHazirla(TalepDengelemePrm prm) { talep.Hazirla(prm); }
        public int TalepDengelemeListCount { get { return talep.Liste.Count; } }
        public TalepDengelemeSonuc get_TalepDengelemeListGetir(int index) { return talep.Liste[index]; }
        public void TalepDengelemeKaydet() { talep.Kaydet(); }
        public int TalepDengelemeSonucCount() { return talep.Sonuc.Count; }
        public TalepDengelemeSonuc TalepDengelemeSonucGetir(int index) { return talep.Sonuc[index]; }
        public void TalepleriDengele(TalepDengelemePrm prm) { talep.HepsiniDengele(prm); }

        public void IsEmriDengelemeListesiHazirla(IsEmriDengelemePrm prm) { isEmri.Hazirla(prm); }
        public int IsEmriDengelemeListCount { get { return isEmri.Liste.Count; } }
        public IsEmriDengelemeSonuc get_IsEmriDengelemeListGetir(int index) { return isEmri.Liste[index]; }
        public void IsemriDengelemeKaydet() { isEmri.Kaydet(); }
        public int IsEmriDengelemeSonucCount() { return isEmri.Sonuc.Count; }
        public IsEmriDengelemeSonuc IsEmriDengelemeSonucGetir(int index) { return isEmri.Sonuc[index]; }
        public void IsEmirleriniDengele(IsEmriDengelemePrm prm) { isEmri.HepsiniDengele(prm); }

        public void SiparisDengelemeListesiHazirla(SiparisDengelemePrm prm) { siparis.Hazirla(prm); }
        public int SiparisDengelemeListCount { get { return siparis.Liste.Count; } }
        public SiparisDengelemeSonuc get_SiparisDengelemeListGetir(int index) { return siparis.Liste[index]; }
        public void SiparisDengelemeKaydet() { siparis.Kaydet(); }
        public int SiparisDengelemeSonucCount() { return siparis.Sonuc.Count; }
        public SiparisDengelemeSonuc SiparisDengelemeSonucGetir(int index) { return siparis.Sonuc[index]; }
        public void SiparisleriDengele(SiparisDengelemePrm prm) { siparis.HepsiniDengele(prm); }

        private sealed class Dengeleme<T> where T : DengelemeSonuc, new()
        {
            private readonly Sirket sirket;
            private readonly string tablo;
            private readonly string[] anahtarlar;

            public Dengeleme(Sirket sirket, string tablo, params string[] anahtarlar)
            {
                this.sirket = sirket;
                this.tablo = tablo;
                this.anahtarlar = anahtarlar;
            }

            public List<T> Liste = new List<T>();
            public readonly List<T> Sonuc = new List<T>();

            public void Hazirla(DengelemePrm prm)
            {
                Liste = sirket.Oku<T>(tablo, "").Where(prm.Kapsar).ToList();
            }

            public void Kaydet()
            {
                foreach (T kayit in Liste.Where(x => x.Secim))
                {
                    kayit.Dengelendi = true;
                    sirket.Yaz(tablo, kayit, anahtarlar);
                    Sonuc.Add(kayit);
                }
            }

            public void HepsiniDengele(DengelemePrm prm)
            {
                Hazirla(prm);
                Liste.ForEach(x => x.Secim = true);
                Kaydet();
            }
        }
    }
}
