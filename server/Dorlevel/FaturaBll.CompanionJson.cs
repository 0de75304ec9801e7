/*
 * Converts invoices between the service's ItemSlips model and the companion service's JSON
 * document, in both directions. Each GetGnlFatJson method appends one member of the document to a
 * shared StringBuilder as a fragment that starts with a comma. The caller must already have
 * written the opening brace and one member, and must close the object afterwards.
 * GetFaturaNoxSaveJSon instead writes a whole object of processing options. Missing nullable
 * values are sent as 0, false or day 0. FaturaJSonToItemSlipsUst reads the header, notes and
 * receipts back into an ItemSlips whose header already exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NetOpenX.Rest.Core.Extention;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;
using NetOpenX.Rest.Utils.Json;
using static NetOpenX.Rest.Core.Helper.SafeNsUtility;

namespace NetOpenX.Rest.Dorlevel
{
    public partial class FaturaBll
    {
        /// <summary>
        /// The list's condition on the header table: the headers of the type; "" lists every type.
        /// </summary>
        private string getTipWhereConditions(JTFaturaTip? tip)
        {
            // With a member whose value is 2 the result is "Tip=2"; without a type the empty
            // string adds no condition.
            return tip.HasValue ? "Tip=" + (int)tip.Value : "";
        }

        /// <summary>
        /// Fills the line's currency name from the currency cache, which is loaded on first use
        /// with the request's session but without the document list's filter and page.
        /// </summary>
        private void FillCurrency(ItemSlipLines line)
        {
            // The null query is set on the clone, not on this request's Params.
            TaskParams currencyParams = Params.Clone();
            currencyParams.Add("query", null);
            // Init is called for every line that is filled.
            CurrencyManager.Self.Init(currencyParams);
            // The name is looked up by STra_DOVTIP, which may be null.
            line.DovizAdi = CurrencyManager.Self.GetName(line.STra_DOVTIP);
        }

        /// <summary>
        /// The header part of the companion service's document: ,"Ust":{...}. The series goes with
        /// it, so that a document sent without a number is numbered from it.
        /// </summary>
        private void GetGnlFatJsonUst(StringBuilder gnlFatJson, ItemSlips pData)
        {
            // pData.FatUst is used without a check, so it must be set.
            ItemSlipsHeader header = pData.FatUst;
            Ust ust = new Ust();
            // Only the customer code is sent for the customer, and FaturaJSonToItemSlipsUst reads
            // it back from Cari.Kod.
            ust.Cari = new CariJson { Kod = header.CariKod };
            ust.FatIrs_No = header.FATIRS_NO;
            // The series comes from the ItemSlips itself, not from its header.
            ust.Seri = pData.Seri;
            // A header without a type sends 0 for TIPI; HalFaturasi below follows the same rule.
            ust.TIPI = header.TIPI.HasValue ? header.TIPI.Value.ToJEnum() : 0;
            // A null flag is sent as false.
            ust.EIrsaliye = header.EIrsaliye == true;
            ust.GIB_FATIRS_NO = header.GIB_FATIRS_NO;
            ust.HalFaturasi = header.HalFaturasi.HasValue ? header.HalFaturasi.Value.ToJEnum() : 0;
            ust.FAT_ALTM2 = header.FAT_ALTM2.GetValueOrDefault();
            // All five KDV slots are always sent in order, with a missing rate or amount as 0, and
            // the reader fills KDV1 to KDV5 back by position. Example: KDV1O 18 and KDV1T 36 with
            // the rest null gives {18,36} followed by four {0,0}.
            ust.KDV = new List<KDVDetay>
            {
                new KDVDetay { Oran = header.KDV1O.GetValueOrDefault(), Deger = header.KDV1T.GetValueOrDefault() },
                new KDVDetay { Oran = header.KDV2O.GetValueOrDefault(), Deger = header.KDV2T.GetValueOrDefault() },
                new KDVDetay { Oran = header.KDV3O.GetValueOrDefault(), Deger = header.KDV3T.GetValueOrDefault() },
                new KDVDetay { Oran = header.KDV4O.GetValueOrDefault(), Deger = header.KDV4T.GetValueOrDefault() },
                new KDVDetay { Oran = header.KDV5O.GetValueOrDefault(), Deger = header.KDV5T.GetValueOrDefault() }
            };
            // The leading comma assumes an earlier member already stands in the object being
            // built.
            gnlFatJson.Append(",\"Ust\":");
            gnlFatJson.Append(JSonSerializer<Ust>.Serialize(ust));
        }

        /// <summary>
        /// The header notes: ,"Fatuek":{...}.
        /// </summary>
        private void GetGnlFatJsonFatuek(StringBuilder gnlFatJson, ItemSlips pData)
        {
            // The notes are passed as they are; a null one is written as JSON null under the
            // serializer's default settings.
            Fatuek fatuek = new Fatuek { Acik1 = pData.FatUst.Acik1, Acik2 = pData.FatUst.Acik2, Acik3 = pData.FatUst.Acik3 };
            gnlFatJson.Append(",\"Fatuek\":");
            gnlFatJson.Append(JSonSerializer<Fatuek>.Serialize(fatuek));
        }

        /// <summary>
        /// The lines and spare lines: ,"Kalem":[...],"YedekKalem":[...]; both lists are always sent,
        /// empty when the document has none.
        /// </summary>
        private void GetGnlFatJsonKalem(StringBuilder gnlFatJson, ItemSlips pData)
        {
            gnlFatJson.Append(",\"Kalem\":");
            // ItemSlipsKalemsToJSon turns a null list into an empty one, so "[]" is written, never
            // null.
            gnlFatJson.Append(JSonSerializer<List<Kalem>>.Serialize(ItemSlipsKalemsToJSon(pData.Kalems)));
            gnlFatJson.Append(",\"YedekKalem\":");
            // Spare lines use the same line format as the main lines.
            gnlFatJson.Append(JSonSerializer<List<Kalem>>.Serialize(ItemSlipsKalemsToJSon(pData.YedekKalems)));
        }

        /// <summary>
        /// The inverse of FaturaJSonToItemSlipsKalems: every list and the KalemDetay that it reads
        /// without a null check are sent; a missing value goes as 0, a missing date as 0.
        /// </summary>
        private List<Kalem> ItemSlipsKalemsToJSon(List<ItemSlipLines> pItemSlipLines)
        {
            List<Kalem> kalems = new List<Kalem>();
            // A null list gives an empty list rather than null.
            if (pItemSlipLines.isNotAssigned())
                return kalems;
            foreach (var line in pItemSlipLines)
            {
                var item = new Kalem();
                // KalemDetay is created here because its fields are set further down.
                item.KalemDetay = new KalemDetay();
                item.STra_KOD = line.StokKodu;
                item.Sira = line.Sira.GetValueOrDefault();
                item.STra_FATIRSNO = line.STra_FATIRSNO;
                item.STra_GCMIK = line.STra_GCMIK.GetValueOrDefault();
                item.STra_GCMIK2 = line.STra_GCMIK2.GetValueOrDefault();
                item.CEVRIM = line.CEVRIM.GetValueOrDefault();
                // Dates go through ToJsonAODate: a whole day number, or 0 when missing.
                item.STra_TAR = ToJsonAODate(line.STra_TAR);
                item.STra_NF = line.STra_NF.GetValueOrDefault();
                item.STra_BF = line.STra_BF.GetValueOrDefault();
                item.STra_IAF = line.STra_IAF.GetValueOrDefault();
                item.STra_KDV = line.STra_KDV.GetValueOrDefault();
                item.STra_SatIsk = line.STra_SatIsk.GetValueOrDefault();
                item.STra_SatIsk2 = line.STra_SatIsk2.GetValueOrDefault();
                item.STra_MALFISK = line.STra_MALFISK.GetValueOrDefault();
                item.STra_HTUR = line.STra_HTUR;
                item.STra_DOVTIP = line.STra_DOVTIP.GetValueOrDefault();
                item.PROMASYON_KODU = line.PROMASYON_KODU.GetValueOrDefault();
                item.STra_DOVFIAT = line.STra_DOVFIAT.GetValueOrDefault();
                item.STra_ODEGUN = line.STra_ODEGUN.GetValueOrDefault();
                item.STra_KOD1 = line.STra_KOD1;
                item.STra_KOD2 = line.STra_KOD2;
                item.STra_SIPNUM = line.STra_SIPNUM;
                item.STra_SIP_TURU = line.STra_SIP_TURU;
                item.Plasiyer_Kodu = line.Plasiyer_Kodu;
                item.Ekalanneden = line.Ekalanneden;
                item.Ekalan = line.Ekalan;
                item.Ekalan1 = line.Ekalan1;
                item.Stra_Otv = line.Stra_Otv.GetValueOrDefault();
                item.Redneden = line.Redneden.GetValueOrDefault();
                item.STra_SIPKONT = line.STra_SIPKONT.GetValueOrDefault();
                item.Ambarkabulno = line.Ambarkabulno;
                item.Firmadovtip = line.Firmadovtip.GetValueOrDefault();
                item.Firmadovtut = line.Firmadovtut.GetValueOrDefault();
                item.Firmadovmal = line.Firmadovmal.GetValueOrDefault();
                item.Update_kodu = line.Update_Kodu;
                item.Irsaliyeno = line.Irsaliyeno;
                item.Irsaliyetar = ToJsonAODate(line.Irsaliyetar);
                item.Stra_KosulK = line.Stra_KosulK;
                item.Ecza_fat_tip = line.Ecza_fat_tip.GetValueOrDefault();
                item.STra_testar = ToJsonAODate(line.STra_testar);
                item.Olcubr = line.Olcubr.GetValueOrDefault();
                item.Vadetar = ToJsonAODate(line.Vadetar);
                item.Listeno = line.Listeno;
                item.BaglantiNo = line.BaglantiNo.GetValueOrDefault();
                item.Yed_Bf = line.Yed_Bf.GetValueOrDefault();
                item.STra_BGTIP = line.STra_BGTIP;
                item.MuhasebeKodu = line.MuhasebeKodu;
                item.ReferansKodu = line.ReferansKodu;
                item.C_Yedek6 = line.C_Yedek6;
                item.ProjeKodu = line.ProjeKodu;
                item.STra_FTIRSIP = line.STra_FTIRSIP;
                item.STra_CARI_KOD = line.STra_CARI_KOD;
                item.STra_GC = line.STra_GC;
                item.DEPO_KODU = line.DEPO_KODU.GetValueOrDefault();
                item.Gir_Depo_Kodu = line.Gir_Depo_Kodu.GetValueOrDefault();
                item.STra_ACIK = line.STra_ACIK;
                item.Stra_OnayTipi = line.Stra_OnayTipi;
                item.Stra_OnayNum = line.Stra_OnayNum.GetValueOrDefault();
                item.Stra_SubeKodu = line.Stra_SubeKodu.GetValueOrDefault();
                item.Stok_IsletmeKod = line.Stok_IsletmeKod.GetValueOrDefault();
                item.Stok_SubeKod = line.Stok_SubeKod.GetValueOrDefault();
                item.Stra_Exporttype = line.Stra_Exporttype.GetValueOrDefault();
                item.IncKeyNo = line.IncKeyNo.GetValueOrDefault();
                item.IncKeyNo2 = line.IncKeyNo2.GetValueOrDefault();
                item.TesMik = line.TesMik.GetValueOrDefault();
                item.TesMFMik = line.TesMFMik.GetValueOrDefault();
                item.MALADI = line.MALADI;
                item.SATREF_KOD = line.SATREF_KOD;
                item.STOK_GRKOD = line.STOK_GRKOD;
                item.STOK_FIYATKODU = line.STOK_FIYATKODU;
                item.STMUHDKOD = line.STMUHDKOD.GetValueOrDefault();
                item.SONGIRBFIAT = line.SONGIRBFIAT.GetValueOrDefault();
                item.SabitDepKod = line.SabitDepKod.GetValueOrDefault();
                item.DOVTIP = line.DOVTIP.GetValueOrDefault();
                item.DOVIZ_TURU = line.DOVIZ_TURU.GetValueOrDefault();
                item.Kilit = line.Kilit;
                item.SatisKDVOran = line.SatisKDVOran.GetValueOrDefault();
                item.AlisKDVOran = line.AlisKDVOran.GetValueOrDefault();
                item.SipTesKont = line.SipTesKont.GetValueOrDefault();
                item.Mamulmu = line.Mamulmu;
                item.SeriTakibi = line.SeriTakibi;
                item.Stra_Exportmik = line.Stra_Exportmik.GetValueOrDefault();
                item.STra_SatIsk3 = line.STra_SatIsk3.GetValueOrDefault();
                item.STra_SatIsk4 = line.STra_SatIsk4.GetValueOrDefault();
                item.STra_SatIsk5 = line.STra_SatIsk5.GetValueOrDefault();
                item.STra_SatIsk6 = line.STra_SatIsk6.GetValueOrDefault();
                item.Stra_KosTar = ToJsonAODate(line.Stra_KosTar);
                item.Stra_FiyatTar = ToJsonAODate(line.Stra_FiyatTar);
                item.S_Yedek2 = line.S_Yedek2;
                item.Kul_Mik = line.Kul_Mik.GetValueOrDefault();
                item.Fiat_birimi = line.Fiat_birimi.GetValueOrDefault();
                item.Satici_Kodu = line.Satici_Kodu;
                item.Koli_Inc = line.Koli_Inc.GetValueOrDefault();
                item.KoliStok = line.KoliStok.GetValueOrDefault();
                item.Tur = line.Tur;
                item.Stra_FiiliTar = ToJsonAODate(line.Stra_FiiliTar);
                item.BirimPuan = line.BirimPuan.GetValueOrDefault();
                item.PuanDeger = line.PuanDeger.GetValueOrDefault();
                item.OtvFlag = line.OtvFlag.GetValueOrDefault();
                item.Otvtut = line.Otvtut.GetValueOrDefault();
                item.Kull1S = line.Kull1S;
                item.KKMalF = line.KKMalF.GetValueOrDefault();
                item.Stra_FiyatBirimi = line.Stra_FiyatBirimi.GetValueOrDefault();
                item.Stra_IrsKont = line.Stra_IrsKont.GetValueOrDefault();
                item.SatisKilit = line.SatisKilit;
                item.Payda_1 = line.Payda_1.GetValueOrDefault();
                // Here and in the next two lines the JSON names differ from the line's: YapKod
                // becomes Yapkod, Stra_OTVFiat becomes Stra_OTVFiyat, and BolgeFark becomes
                // BolgFarr.
                item.Yapkod = line.YapKod;
                item.Stra_OTVFiyat = line.Stra_OTVFiat.GetValueOrDefault();
                item.BolgFarr = line.BolgeFark.GetValueOrDefault();
                // A null EsnekMi is sent as false.
                item.EsnekMi = line.EsnekMi.GetValueOrDefault();
                item.SeriSayisi = line.SeriSayisi.GetValueOrDefault();
                // These values go into the nested KalemDetay object, and KalemStopajOran is sent
                // as StopajOran.
                item.KalemDetay.KunyeNo = line.KunyeNo;
                item.KalemDetay.MalSahibi = line.MalSahibi;
                item.KalemDetay.MalSahibiTCKNO = line.MalSahibiTCKNO;
                item.KalemDetay.GEKAPTutar = line.GEKAPTutar.GetValueOrDefault();
                item.KalemDetay.GEKAPAmbTutar = line.GEKAPAmbTutar.GetValueOrDefault();
                item.KalemDetay.StopajOran = line.KalemStopajOran.GetValueOrDefault();
                item.KalemDetay.SevkSubeDepo = line.SevkSubeDepo.GetValueOrDefault();
                item.KalemDetay.MusteriyeSevk = line.MusteriyeSevk;
                item.KalemDetay.SarjSeri = line.SarjSeri;

                // The numbered fields are packed into lists by position, with index 0 holding
                // field 1. A missing number becomes 0, while a missing OBR stays null. Example:
                // Fiyatlar1 10 and Fiyatlar3 30 give [10,0,30,0,0,0,0].
                item.BrCevrim = new List<double> { line.BrCevrim1.GetValueOrDefault(), line.BrCevrim2.GetValueOrDefault() };
                item.OBR = new List<string> { line.OBR1, line.OBR2, line.OBR3 };
                item.Fiyatlar = new List<double> { line.Fiyatlar1.GetValueOrDefault(), line.Fiyatlar2.GetValueOrDefault(), line.Fiyatlar3.GetValueOrDefault(),
                    line.Fiyatlar4.GetValueOrDefault(), line.Fiyatlar5.GetValueOrDefault(), line.Fiyatlar6.GetValueOrDefault(), line.Fiyatlar7.GetValueOrDefault() };
                // Sat_IskTipleri4 to 6 are declared apart from 1 to 3 but still follow them, at
                // indexes 3 to 5.
                item.Sat_IskTipleri = new List<int> { line.Sat_IskTipleri1.GetValueOrDefault(), line.Sat_IskTipleri2.GetValueOrDefault(), line.Sat_IskTipleri3.GetValueOrDefault(),
                    line.Sat_IskTipleri4.GetValueOrDefault(), line.Sat_IskTipleri5.GetValueOrDefault(), line.Sat_IskTipleri6.GetValueOrDefault() };
                item.KalemGenIskOran = new List<int> { line.KalemGenIskOran1.GetValueOrDefault(), line.KalemGenIskOran2.GetValueOrDefault(), line.KalemGenIskOran3.GetValueOrDefault() };
                // A missing discount type is sent as 0; otherwise its ToJEnum value is sent.
                item.Isk_Flag = line.Isk_Flag.HasValue ? line.Isk_Flag.Value.ToJEnum() : 0;
                // The notes list is passed as it is and may be null.
                item.KalemSatirAc = new KalemSatirAc { Aciklamalar = line.SatirBaziAciks };
                // The serial list is always sent, empty when the line has none.
                item.KalemSeriList = new List<KalemSeriJson>();
                if (line.KalemSeri.isAssigned())
                {
                    foreach (var serie in line.KalemSeri)
                    {
                        // Fields are mapped by position, not by name: Seri2 goes to ACIK1,
                        // Aciklama1 to ACIK2, Aciklama2 to ACIK3, ACIKLAMA3 to ACIKLAMA_4 and
                        // Aciklama4 to ACIKLAMA_5. HareketTip 1 gives GCKOD "G", and any other
                        // value, null included, gives "C".
                        item.KalemSeriList.Add(new KalemSeriJson
                        {
                            SERI_NO = serie.Seri1, ACIK1 = serie.Seri2, ACIK2 = serie.Aciklama1, ACIK3 = serie.Aciklama2,
                            SERI_NO_3 = serie.Seri3, SERI_NO_4 = serie.Seri4, ACIKLAMA_4 = serie.ACIKLAMA3, ACIKLAMA_5 = serie.Aciklama4,
                            MIKTAR = serie.Miktar.GetValueOrDefault(), MIKTAR2 = serie.Miktar2.GetValueOrDefault(),
                            GCKOD = serie.HareketTip == 1 ? "G" : "C", SON_KULLANMA_TARIHI = ToJsonAODate(serie.SonKulTar)
                        });
                    }
                }
                kalems.Add(item);
            }
            return kalems;
        }

        /// <summary>
        /// A date as the whole OLE automation day number the companion service takes; 0 for none.
        /// </summary>
        private static int ToJsonAODate(DateTime? date)
        {
            // ToOADate counts days from the OLE base day and holds the time of day as the
            // fraction, which the int cast drops, so 45000.75 becomes 45000. The base day itself
            // also gives 0, the same as a missing date.
            return date.HasValue ? (int)date.Value.ToOADate() : 0;
        }

        /// <summary>
        /// The processing options of the document (the inverse of FaturaJSonToItemSlips); the
        /// counts are those of the lines and receipts sent.
        /// </summary>
        private void GetFaturaNoxSaveJSon(StringBuilder paramFatJson, ItemSlips pData)
        {
            FaturaInfoJson info = new FaturaInfoJson();
            // Every option left null is sent as its type's default, false or 0.
            info.TransactSupport = pData.TransactSupport.GetValueOrDefault();
            info.MuhasebelesmisBelge = pData.MuhasebelesmisBelge.GetValueOrDefault();
            // Only the main lines are counted, not the spare lines; a null list counts as 0.
            info.KalemAdedi = pData.Kalems.isAssigned() ? pData.Kalems.Count : 0;
            info.SonNumaraYazilsin = pData.SonNumaraYazilsin.GetValueOrDefault();
            info.OtoIskontoGetir = pData.OtoIskontoGetir.GetValueOrDefault();
            info.KosulluHesapla = pData.KosulluHesapla.GetValueOrDefault();
            info.InternalObjectAddress = pData.InternalObjectAddress.GetValueOrDefault();
            info.SeriliHesapla = pData.SeriliHesapla.GetValueOrDefault();
            info.FiyatSistemineGoreHesapla = pData.FiyatSistemineGoreHesapla.GetValueOrDefault();
            info.StokKartinaGoreHesapla = pData.StokKartinaGoreHesapla.GetValueOrDefault();
            info.OtoVadeGunGetir = pData.OtoVadeGunGetir.GetValueOrDefault();
            info.OtomatikIslemTipiGetir = pData.OtomatikIslemTipiGetir.GetValueOrDefault();
            info.OtomatikOdemeKoduGetir = pData.OtomatikOdemeKoduGetir.GetValueOrDefault();
            info.MaliyetTipineGoreHesapla = pData.MaliyetTipineGoreHesapla.GetValueOrDefault();
            info.OtomatikCevrimYapilsin = pData.OtomatikCevrimYapilsin.GetValueOrDefault();
            info.KayitliNumaraOtomatikGuncellensin = pData.KayitliNumaraOtomatikGuncellensin.GetValueOrDefault();
            // Siralama is passed as it is, null included.
            info.Siralama = pData.Siralama;
            info.EPostaGonderilsin = pData.EPostaGonderilsin.GetValueOrDefault();
            info.OtoNakliyeKatSayisiGetir = pData.OtoNakliyeKatSayisiGetir.GetValueOrDefault();
            info.OtoBolgeFarkIskGetir = pData.OtoBolgeFarkIskGetir.GetValueOrDefault();
            info.RiskKontrol = pData.RiskKontrol.GetValueOrDefault();
            // Receipts are counted the same way, with a null list counting as 0.
            info.TahsilatKalemAdedi = pData.Tahsilats.isAssigned() ? pData.Tahsilats.Count : 0;
            info.TahsilatKayitKullan = pData.TahsilatKayitKullan.GetValueOrDefault();
            info.AcikBelgeTahsilat = pData.AcikBelgeTahsilat.GetValueOrDefault();
            info.BaglantiKontrol = pData.BaglantiKontrol.GetValueOrDefault();
            info.FaturaOtvTevkifatHesaplansin = pData.FaturaOtvTevkifatHesaplansin.GetValueOrDefault();
            info.YuklemeGunuHesapla = pData.YuklemeGunuHesapla.GetValueOrDefault();
            // Unlike the GetGnlFatJson fragments, this writes a whole object with no leading
            // comma.
            paramFatJson.Append(JSonSerializer<FaturaInfoJson>.Serialize(info));
        }

        /// <summary>
        /// Fills the header, the series and the receipts from the companion service's document
        /// (the inverse of GetGnlFatJsonUst, GetGnlFatJsonFatuek and GetGnlFatJsonTahsilats).
        /// Receipts are added only to a receipt list the caller created.
        /// </summary>
        private void FaturaJSonToItemSlipsUst(ItemSlips itemSlips, GnlFatJson gnlFat)
        {
            // Ust is read without a null check, so the document must carry it; Cari, KDV, Fatuek
            // and the receipts may be missing.
            Ust ust = gnlFat.Ust;
            ItemSlipsHeader header = itemSlips.FatUst;
            // The header's Tip comes from the ItemSlips being filled, not from the document.
            header.Tip = itemSlips.FaturaTip;
            header.CariKod = ust.Cari.isAssigned() ? ust.Cari.Kod : null;
            header.FATIRS_NO = ust.FatIrs_No;
            // The numeric types of the document are turned back into enums by SetEnumValue.
            header.TIPI = SetEnumValue<JTFaturaTipi>(ust.TIPI);
            header.EIrsaliye = ust.EIrsaliye;
            header.GIB_FATIRS_NO = ust.GIB_FATIRS_NO;
            header.HalFaturasi = SetEnumValue<JTHalFatTipi>(ust.HalFaturasi);
            header.FAT_ALTM2 = ust.FAT_ALTM2;
            // A missing KDV list counts as empty, and slots past the list's length keep their
            // values. Example: three entries set KDV1 to KDV3 and leave KDV4 and KDV5 as they
            // were.
            List<KDVDetay> kdv = ust.KDV ?? new List<KDVDetay>();
            if (kdv.Count > 0) { header.KDV1O = kdv[0].Oran; header.KDV1T = kdv[0].Deger; }
            if (kdv.Count > 1) { header.KDV2O = kdv[1].Oran; header.KDV2T = kdv[1].Deger; }
            if (kdv.Count > 2) { header.KDV3O = kdv[2].Oran; header.KDV3T = kdv[2].Deger; }
            if (kdv.Count > 3) { header.KDV4O = kdv[3].Oran; header.KDV4T = kdv[3].Deger; }
            if (kdv.Count > 4) { header.KDV5O = kdv[4].Oran; header.KDV5T = kdv[4].Deger; }
            itemSlips.Seri = ust.Seri;

            // Without Fatuek, the notes already on the header are kept.
            if (gnlFat.Fatuek.isAssigned())
            {
                header.Acik1 = gnlFat.Fatuek.Acik1;
                header.Acik2 = gnlFat.Fatuek.Acik2;
                header.Acik3 = gnlFat.Fatuek.Acik3;
            }

            // Receipts are appended after those already in the list, so a second call adds them
            // again.
            if (itemSlips.Tahsilats.isAssigned() && gnlFat.Tahsilats.isAssigned())
                itemSlips.Tahsilats.AddRange(gnlFat.Tahsilats);
        }
    }
}
