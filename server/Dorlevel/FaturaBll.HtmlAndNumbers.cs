/*
 * Turns deserialized invoice JSON into ItemSlips objects and offers endpoints that render a stored
 * invoice as HTML or produce and increment document numbers. FaturaJSonToItemSlipsData is the
 * mapping entry point. It sets the invoice type, copies option flags, fills the header through
 * FaturaJSonToItemSlipsUst, then maps the main and spare line lists, with serial rows and currency
 * filled per line. On the local path each endpoint reads an ItemSlipsCodeParam from Params "dto",
 * creates a Fatura through Auth.NKernel and releases it in finally. Two numbering endpoints can
 * instead call a 64-bit service, and errors come back as TResult values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using NetOpenX50;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Utils;
using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using System.Dynamic;
using System.Web.Script.Serialization;
using NetOpenX.Rest.Core.Helper;
using static NetOpenX.Rest.Core.Helper.SafeNsUtility;
using NetOpenX.Rest.Model.NetOpenX;

namespace NetOpenX.Rest.Dorlevel
{
    public partial class FaturaBll : BaseBll<ItemSlips>, IBaseBll<ItemSlips>
    {
        /// <summary>
        /// Appends one ItemSlipLines per Kalem, in input order, to pItemSlipLines without clearing
        /// it first, so calling it twice on the same target duplicates the lines. Each Kalem's
        /// BrCevrim, OBR, Fiyatlar, Sat_IskTipleri, KalemGenIskOran, KalemDetay and KalemSeriList
        /// are dereferenced with no null check, so each must be present even when empty. A null
        /// input list throws at the foreach.
        /// </summary>
        private void FaturaJSonToItemSlipsKalems(List<ItemSlipLines> pItemSlipLines,
           List<Kalem> faturaKalemListJson)
        {
            foreach (var item in faturaKalemListJson)
            {
                var slipLine = new ItemSlipLines();

                slipLine.StokKodu = item.STra_KOD;
                slipLine.Sira = item.Sira;
                slipLine.STra_FATIRSNO = item.STra_FATIRSNO;
                slipLine.STra_GCMIK = item.STra_GCMIK;
                slipLine.STra_GCMIK2 = item.STra_GCMIK2;
                slipLine.CEVRIM = item.CEVRIM;
                // JSON date values are converted through GetDateTimeFromJsonAODate here and for
                // Irsaliyetar, STra_testar, Vadetar, Stra_KosTar, Stra_FiyatTar, Stra_FiiliTar and
                // D_YEDEK10.
                slipLine.STra_TAR = GetDateTimeFromJsonAODate(item.STra_TAR);
                slipLine.STra_NF = item.STra_NF;
                slipLine.STra_BF = item.STra_BF;
                slipLine.STra_IAF = item.STra_IAF;
                slipLine.STra_KDV = item.STra_KDV;
                slipLine.STra_SatIsk = item.STra_SatIsk;
                slipLine.STra_SatIsk2 = item.STra_SatIsk2;
                slipLine.STra_MALFISK = item.STra_MALFISK;
                slipLine.STra_HTUR = item.STra_HTUR;
                slipLine.STra_DOVTIP = item.STra_DOVTIP;
                slipLine.PROMASYON_KODU = item.PROMASYON_KODU;
                slipLine.STra_DOVFIAT = item.STra_DOVFIAT;
                slipLine.STra_ODEGUN = item.STra_ODEGUN;

                slipLine.STra_KOD1 = item.STra_KOD1;
                slipLine.STra_KOD2 = item.STra_KOD2;
                slipLine.STra_SIPNUM = item.STra_SIPNUM;
                slipLine.STra_SIP_TURU = item.STra_SIP_TURU;
                slipLine.Plasiyer_Kodu = item.Plasiyer_Kodu;
                slipLine.Ekalanneden = item.Ekalanneden;
                slipLine.Ekalan = item.Ekalan;
                slipLine.Ekalan1 = item.Ekalan1;

                slipLine.Stra_Otv = item.Stra_Otv;
                slipLine.Redneden = item.Redneden;
                slipLine.STra_SIPKONT = item.STra_SIPKONT;
                slipLine.Ambarkabulno = item.Ambarkabulno;

                slipLine.Firmadovtip = item.Firmadovtip;
                slipLine.Firmadovtut = item.Firmadovtut;
                slipLine.Firmadovmal = item.Firmadovmal;

                slipLine.Update_Kodu = item.Update_kodu;
                slipLine.Irsaliyeno = item.Irsaliyeno;
                slipLine.Irsaliyetar = GetDateTimeFromJsonAODate(item.Irsaliyetar);
                slipLine.Stra_KosulK = item.Stra_KosulK;
                slipLine.Ecza_fat_tip = item.Ecza_fat_tip;
                slipLine.STra_testar = GetDateTimeFromJsonAODate(item.STra_testar);
                slipLine.Olcubr = item.Olcubr;
                slipLine.Vadetar = GetDateTimeFromJsonAODate(item.Vadetar);
                slipLine.Listeno = item.Listeno;
                slipLine.BaglantiNo = item.BaglantiNo;
                // List elements go into fixed numbered slots, and each slot is set only when its
                // index exists. With three BrCevrim values only the first two are used. With one
                // value, BrCevrim2 keeps whatever the new ItemSlipLines holds by default.
                if (item.BrCevrim.Count > 0)
                    slipLine.BrCevrim1 = item.BrCevrim[0];
                if (item.BrCevrim.Count > 1)
                    slipLine.BrCevrim2 = item.BrCevrim[1];

                slipLine.Yed_Bf = item.Yed_Bf;
                slipLine.STra_BGTIP = item.STra_BGTIP;
                slipLine.MuhasebeKodu = item.MuhasebeKodu;
                slipLine.ReferansKodu = item.ReferansKodu;
                slipLine.C_Yedek6 = item.C_Yedek6;
                slipLine.ProjeKodu = item.ProjeKodu;
                slipLine.STra_FTIRSIP = item.STra_FTIRSIP;
                slipLine.STra_CARI_KOD = item.STra_CARI_KOD;
                slipLine.STra_GC = item.STra_GC;
                slipLine.DEPO_KODU = item.DEPO_KODU;
                slipLine.Gir_Depo_Kodu = item.Gir_Depo_Kodu;
                slipLine.STra_ACIK = item.STra_ACIK;
                slipLine.Stra_OnayTipi = item.Stra_OnayTipi;
                slipLine.Stra_OnayNum = item.Stra_OnayNum;
                slipLine.Stra_SubeKodu = item.Stra_SubeKodu;
                slipLine.Stok_IsletmeKod = item.Stok_IsletmeKod;
                slipLine.Stok_SubeKod = item.Stok_SubeKod;
                slipLine.Stra_Exporttype = item.Stra_Exporttype;
                slipLine.IncKeyNo = item.IncKeyNo;
                slipLine.IncKeyNo2 = item.IncKeyNo2;
                slipLine.TesMik = item.TesMik;
                slipLine.TesMFMik = item.TesMFMik;
                slipLine.MALADI = item.MALADI;
                slipLine.SATREF_KOD = item.SATREF_KOD;
                slipLine.STOK_GRKOD = item.STOK_GRKOD;
                slipLine.STOK_FIYATKODU = item.STOK_FIYATKODU;
                slipLine.STMUHDKOD = item.STMUHDKOD;
                slipLine.SONGIRBFIAT = item.SONGIRBFIAT;
                // OBR has three slots, so a fourth or later element is ignored.
                if (item.OBR.Count > 0)
                    slipLine.OBR1 = item.OBR[0];
                if (item.OBR.Count > 1)
                    slipLine.OBR2 = item.OBR[1];
                if (item.OBR.Count > 2)
                    slipLine.OBR3 = item.OBR[2];

                slipLine.SabitDepKod = item.SabitDepKod;
                slipLine.DOVTIP = item.DOVTIP;
                slipLine.DOVIZ_TURU = item.DOVIZ_TURU;
                // Fiyatlar fills up to seven slots in order. A list of four prices sets Fiyatlar1
                // to Fiyatlar4 and leaves Fiyatlar5 to Fiyatlar7 at their defaults.
                if (item.Fiyatlar.Count > 0)
                    slipLine.Fiyatlar1 = item.Fiyatlar[0];
                if (item.Fiyatlar.Count > 1)
                    slipLine.Fiyatlar2 = item.Fiyatlar[1];
                if (item.Fiyatlar.Count > 2)
                    slipLine.Fiyatlar3 = item.Fiyatlar[2];
                if (item.Fiyatlar.Count > 3)
                    slipLine.Fiyatlar4 = item.Fiyatlar[3];
                if (item.Fiyatlar.Count > 4)
                    slipLine.Fiyatlar5 = item.Fiyatlar[4];
                if (item.Fiyatlar.Count > 5)
                    slipLine.Fiyatlar6 = item.Fiyatlar[5];
                if (item.Fiyatlar.Count > 6)
                    slipLine.Fiyatlar7 = item.Fiyatlar[6];

                slipLine.Kilit = item.Kilit;

                slipLine.SatisKDVOran = item.SatisKDVOran;
                slipLine.AlisKDVOran = item.AlisKDVOran;
                // Isk_Flag arrives in the JSON form and is converted to JTFatKalemIskTipi through
                // SetEnumValue, not copied directly.
                slipLine.Isk_Flag = SetEnumValue<JTFatKalemIskTipi>(item.Isk_Flag);
                slipLine.SipTesKont = item.SipTesKont;
                slipLine.Mamulmu = item.Mamulmu;
                slipLine.SeriTakibi = item.SeriTakibi;
                slipLine.Stra_Exportmik = item.Stra_Exportmik;

                slipLine.STra_SatIsk3 = item.STra_SatIsk3;
                slipLine.STra_SatIsk4 = item.STra_SatIsk4;
                slipLine.STra_SatIsk5 = item.STra_SatIsk5;
                slipLine.STra_SatIsk6 = item.STra_SatIsk6;

                slipLine.Stra_KosTar = GetDateTimeFromJsonAODate(item.Stra_KosTar);
                slipLine.Stra_FiyatTar = GetDateTimeFromJsonAODate(item.Stra_FiyatTar);
                slipLine.S_Yedek2 = item.S_Yedek2;
                slipLine.Kul_Mik = item.Kul_Mik;
                slipLine.Fiat_birimi = item.Fiat_birimi;
                slipLine.Satici_Kodu = item.Satici_Kodu;

                // Six discount-type slots. Elements past the sixth are dropped.
                if (item.Sat_IskTipleri.Count > 0)
                    slipLine.Sat_IskTipleri1 = item.Sat_IskTipleri[0];
                if (item.Sat_IskTipleri.Count > 1)
                    slipLine.Sat_IskTipleri2 = item.Sat_IskTipleri[1];
                if (item.Sat_IskTipleri.Count > 2)
                    slipLine.Sat_IskTipleri3 = item.Sat_IskTipleri[2];
                if (item.Sat_IskTipleri.Count > 3)
                    slipLine.Sat_IskTipleri4 = item.Sat_IskTipleri[3];
                if (item.Sat_IskTipleri.Count > 4)
                    slipLine.Sat_IskTipleri5 = item.Sat_IskTipleri[4];
                if (item.Sat_IskTipleri.Count > 5)
                    slipLine.Sat_IskTipleri6 = item.Sat_IskTipleri[5];

                slipLine.Koli_Inc = item.Koli_Inc;
                slipLine.KoliStok = item.KoliStok;
                slipLine.Tur = item.Tur;
                slipLine.Stra_FiiliTar = GetDateTimeFromJsonAODate(item.Stra_FiiliTar);
                slipLine.BirimPuan = item.BirimPuan;
                slipLine.PuanDeger = item.PuanDeger;
                // Three slots for line general discount rates. A longer list is truncated to its
                // first three values.
                if (item.KalemGenIskOran.Count > 0)
                    slipLine.KalemGenIskOran1 = item.KalemGenIskOran[0];
                if (item.KalemGenIskOran.Count > 1)
                    slipLine.KalemGenIskOran2 = item.KalemGenIskOran[1];
                if (item.KalemGenIskOran.Count > 2)
                    slipLine.KalemGenIskOran3 = item.KalemGenIskOran[2];

                slipLine.OtvFlag = item.OtvFlag;
                slipLine.Otvtut = item.Otvtut;
                slipLine.Kull1S = item.Kull1S;
                slipLine.KKMalF = item.KKMalF;
                slipLine.Stra_FiyatBirimi = item.Stra_FiyatBirimi;
                slipLine.Stra_IrsKont = item.Stra_IrsKont;
                slipLine.SatisKilit = item.SatisKilit;
                slipLine.Payda_1 = item.Payda_1;

                // D_YEDEK10 is filled from the same source value as Stra_FiiliTar above.
                slipLine.D_YEDEK10 = GetDateTimeFromJsonAODate(item.Stra_FiiliTar);
                slipLine.YapKod = item.Yapkod;
                slipLine.Stra_OTVFiat = item.Stra_OTVFiyat;
                slipLine.BolgeFark = item.BolgFarr;
                slipLine.EsnekMi = item.EsnekMi;
                slipLine.SeriSayisi = item.SeriSayisi;

                // KalemDetay's fields are flattened onto the line itself, so a Kalem without
                // KalemDetay throws here.
                slipLine.KunyeNo = item.KalemDetay.KunyeNo;
                slipLine.MalSahibi = item.KalemDetay.MalSahibi;
                slipLine.MalSahibiTCKNO = item.KalemDetay.MalSahibiTCKNO;
                slipLine.GEKAPTutar = item.KalemDetay.GEKAPTutar;
                slipLine.GEKAPAmbTutar = item.KalemDetay.GEKAPAmbTutar;
                slipLine.KalemStopajOran = item.KalemDetay.StopajOran;
                slipLine.SevkSubeDepo = item.KalemDetay.SevkSubeDepo;
                slipLine.MusteriyeSevk = item.KalemDetay.MusteriyeSevk;
                slipLine.SarjSeri = item.KalemDetay.SarjSeri;

                // SatirBaziAciks is created only when row descriptions exist. Otherwise it is left
                // untouched rather than set to an empty list. The strings are copied one by one
                // into a new list, so the line does not share the JSON list object.
                if (item.KalemSatirAc.isAssigned() && item.KalemSatirAc.Aciklamalar.HasItems())
                {
                    slipLine.SatirBaziAciks = new List<String>();
                    foreach (var satirAcik in item.KalemSatirAc.Aciklamalar)
                        slipLine.SatirBaziAciks.Add(satirAcik);
                }

                // Serial rows are attached and FillCurrency is applied to the fully populated line
                // before it is added to the target list.
                KalemSeriJSonToItemSlipLineSeries(slipLine, item);

                FillCurrency(slipLine);

                pItemSlipLines.Add(slipLine);
            }
        }

        /// <summary>
        /// Replaces slipLine.KalemSeri with a fresh list, discarding any series it already held,
        /// then adds one ItemSlipLineSeries per KalemSeriJson. An empty KalemSeriList gives an
        /// empty, non-null KalemSeri.
        /// </summary>
        private void KalemSeriJSonToItemSlipLineSeries(ItemSlipLines slipLine, Kalem item)
        {
            slipLine.KalemSeri = new List<ItemSlipLineSeries>();
            ItemSlipLineSeries subSlip = null;
            foreach (KalemSeriJson serie in item.KalemSeriList)
            {
                subSlip = new ItemSlipLineSeries();
                // Field names do not line up by suffix. ACIK1 goes to Seri2, ACIK2 to Aciklama1,
                // ACIK3 to Aciklama2, ACIKLAMA_4 to ACIKLAMA3 and ACIKLAMA_5 to Aciklama4.
                subSlip.Seri1 = serie.SERI_NO;
                subSlip.Seri2 = serie.ACIK1;
                subSlip.Aciklama1 = serie.ACIK2;
                subSlip.Aciklama2 = serie.ACIK3;
                subSlip.Miktar = serie.MIKTAR;
                // Case-sensitive string comparison: only exactly "G" gives movement type 1.
                // Anything else, including "g", "C" or null, gives 2.
                subSlip.HareketTip = (serie.GCKOD == "G") ? 1 : 2;
                subSlip.Seri3 = serie.SERI_NO_3;
                subSlip.Seri4 = serie.SERI_NO_4;
                subSlip.ACIKLAMA3 = serie.ACIKLAMA_4;
                subSlip.Aciklama4 = serie.ACIKLAMA_5;
                subSlip.Miktar2 = serie.MIKTAR2;
                subSlip.SonKulTar = GetDateTimeFromJsonAODate(serie.SON_KULLANMA_TARIHI);

                slipLine.KalemSeri.Add(subSlip);
            }

        }

        /// <summary>
        /// Copies the processing options one to one from FaturaInfo onto the ItemSlips. Header
        /// fields and lines are mapped separately.
        /// </summary>
        private void FaturaJSonToItemSlips(ItemSlips pItemSlip, FaturaInfoJson pFaturaInfo)
        {
            pItemSlip.TransactSupport = pFaturaInfo.TransactSupport;
            pItemSlip.MuhasebelesmisBelge = pFaturaInfo.MuhasebelesmisBelge;
            pItemSlip.KalemAdedi = pFaturaInfo.KalemAdedi;
            pItemSlip.SonNumaraYazilsin = pFaturaInfo.SonNumaraYazilsin;
            pItemSlip.OtoIskontoGetir = pFaturaInfo.OtoIskontoGetir;
            pItemSlip.KosulluHesapla = pFaturaInfo.KosulluHesapla;
            // InternalObjectAddress needs an explicit cast to int because the JSON-side property
            // is not declared as int.
            pItemSlip.InternalObjectAddress = (int)pFaturaInfo.InternalObjectAddress;
            pItemSlip.SeriliHesapla = pFaturaInfo.SeriliHesapla;
            pItemSlip.FiyatSistemineGoreHesapla = pFaturaInfo.FiyatSistemineGoreHesapla;
            pItemSlip.StokKartinaGoreHesapla = pFaturaInfo.StokKartinaGoreHesapla;
            pItemSlip.OtoVadeGunGetir = pFaturaInfo.OtoVadeGunGetir;
            pItemSlip.OtomatikIslemTipiGetir = pFaturaInfo.OtomatikIslemTipiGetir;
            pItemSlip.OtomatikOdemeKoduGetir = pFaturaInfo.OtomatikOdemeKoduGetir;
            pItemSlip.MaliyetTipineGoreHesapla = pFaturaInfo.MaliyetTipineGoreHesapla;
            pItemSlip.OtomatikCevrimYapilsin = pFaturaInfo.OtomatikCevrimYapilsin;
            pItemSlip.KayitliNumaraOtomatikGuncellensin = pFaturaInfo.KayitliNumaraOtomatikGuncellensin;
            pItemSlip.Siralama = pFaturaInfo.Siralama;
            pItemSlip.EPostaGonderilsin = pFaturaInfo.EPostaGonderilsin;
            pItemSlip.OtoNakliyeKatSayisiGetir = pFaturaInfo.OtoNakliyeKatSayisiGetir;
            pItemSlip.OtoBolgeFarkIskGetir = pFaturaInfo.OtoBolgeFarkIskGetir;
            pItemSlip.RiskKontrol = pFaturaInfo.RiskKontrol;
            pItemSlip.TahsilatKalemAdedi = pFaturaInfo.TahsilatKalemAdedi;
            pItemSlip.TahsilatKayitKullan = pFaturaInfo.TahsilatKayitKullan;
            pItemSlip.AcikBelgeTahsilat = pFaturaInfo.AcikBelgeTahsilat;
            pItemSlip.BaglantiKontrol = pFaturaInfo.BaglantiKontrol;
            pItemSlip.FaturaOtvTevkifatHesaplansin = pFaturaInfo.FaturaOtvTevkifatHesaplansin;
            pItemSlip.YuklemeGunuHesapla = pFaturaInfo.YuklemeGunuHesapla;
        }

        /// <summary>
        /// Fills an ItemSlips from a full invoice JSON: type first, then options, header, main
        /// lines and spare lines. faturaJson.GnlFat must be non-null, because it is dereferenced on
        /// the first line.
        /// </summary>
        private void FaturaJSonToItemSlipsData(ItemSlips itemSlips, FaturaJson faturaJson)
        {
            // The numeric FtIrSip is cast straight to JTFaturaTip with no range check, so an
            // unknown number yields an enum value with no named member.
            itemSlips.FaturaTip = (JTFaturaTip)faturaJson.GnlFat.FtIrSip;

            FaturaJSonToItemSlips(itemSlips, faturaJson.FaturaInfo);

            FaturaJSonToItemSlipsUst(itemSlips, faturaJson.GnlFat);

            // Kalems and YedekKalems must already be created on itemSlips, since lines are
            // appended to them; GnlFat.Kalem and GnlFat.YedekKalem must be non-null.
            FaturaJSonToItemSlipsKalems(itemSlips.Kalems, faturaJson.GnlFat.Kalem);
            // Spare lines go through the same per-line mapping as main lines, including serials
            // and currency.
            FaturaJSonToItemSlipsKalems(itemSlips.YedekKalems, faturaJson.GnlFat.YedekKalem);
        }

        /// <summary>
        /// Returns the HTML rendering of a stored invoice identified by DocumentNumber and
        /// CustomerCode, using param.Code for the rendering call. The user's rights for the
        /// document type are checked first inside the try, so a failed check comes back as an
        /// Unknown error result. If the kernel returns no Fatura, the result is still successful,
        /// with an empty string.
        /// </summary>
        public TResult<string> GetHtmlItemSlips()
        {
            dynamic dto = Params.Get("dto");
            // Converting the dynamic dto to ItemSlipsCodeParam happens at runtime and outside the
            // try. A missing or incompatible dto therefore throws to the caller instead of
            // becoming an error TResult.
            ItemSlipsCodeParam param = dto;
            Fatura fatura = null;
            FatUst faturaUst = null;
            try
            {
                CheckUserAuthsFatura(param.DocumentType);
                fatura = Auth.NKernel.yeniFatura(Auth.NSirket, (TFaturaTip)param.DocumentType);
                // With UseTrans set, TransactSupport on the new Fatura object is switched off.
                if (this.UseTrans) { fatura.TransactSupport = false; }
                string fat_html = "";
                if (fatura.isAssigned())
                {
                    // The header is read first, then the lines, and only then is the HTML
                    // requested, so the rendering sees the loaded document.
                    fatura.OkuUst(param.DocumentNumber, param.CustomerCode);
                    fatura.OkuKalem();
                    // The header object is kept in faturaUst so that finally can release it as
                    // well.
                    faturaUst = fatura.Ust();
                    fat_html = fatura.GetFaturaHTML(param.Code);
                }
                return new TResult<string>() { IsSuccessful = true, Data = fat_html };
            }
            catch (Exception ex)
            {
                // Every exception, from the rights check through the kernel calls, is reported as
                // ErrorCode.Unknown with the exception attached.
                return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
            }
            finally
            {
                // The header object is released before the Fatura that returned it. Either
                // variable may still be null when an earlier step threw.
                DisposeComObject(faturaUst);
                DisposeComObject(fatura);
            }
        }

        /// <summary>
        /// Returns a new e-invoice number for the document type and param.Code. It calls either the
        /// 64-bit service or the local kernel, depending on param.Use64BitService.
        /// </summary>
        public TResult<string> NewEItemSlipsNumber()
        {
            dynamic dto = Params.Get("dto");
            ItemSlipsCodeParam param = dto;
            if (param.Use64BitService)
            {
                try
                {
                    // Builds the service's JSON container by string concatenation, with the type
                    // quoted as a string. For example, a DocumentType whose numeric value is 7
                    // gives {"FtIrSip": "7"}.
                    string faturaContainer = "{";
                    faturaContainer += "\"FtIrSip\": \"" + (int)param.DocumentType + "\"";
                    faturaContainer += "}";
                    // The full parameter object is passed serialized alongside the container, and
                    // the number comes back in DataJson.
                    TBase64BitExecutionResponse resultB64 = My64BitServiceHelper.NewEItemSlipsNumber(Auth, faturaContainer, param.Serialize());
                    // A failed service response is turned into an exception. The catch below then
                    // builds the error result with the message "ErrorCode: ErrorDescription".
                    if (resultB64.IsSuccess)
                        return new TResult<string>() { IsSuccessful = true, Data = resultB64.DataJson };
                    else
                        throw new Exception(resultB64.ErrorCode + ": " + resultB64.ErrorDescription);
                }
                catch (Exception ex)
                {
                    return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
                }
            }
            else
            {
                Fatura fatura = null;
                try
                {
                    // The local path has no rights check, unlike GetHtmlItemSlips, and goes
                    // straight to creating the Fatura.
                    fatura = Auth.NKernel.yeniFatura(Auth.NSirket, (TFaturaTip)param.DocumentType);
                    if (this.UseTrans) { fatura.TransactSupport = false; }
                    string number = "";
                    if (fatura.isAssigned())
                    {
                        // If the kernel returns no Fatura, the method still reports success, with
                        // an empty number.
                        number = fatura.YeniEfaturaNumara(param.Code);
                    }
                    return new TResult<string>() { IsSuccessful = true, Data = number };
                }
                catch (Exception ex)
                {
                    return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
                }
                finally
                {
                    DisposeComObject(fatura);
                }
            }
        }

        /// <summary>
        /// Same two-path shape as NewEItemSlipsNumber, but it produces the ordinary document
        /// number. It calls NewItemSlipsNumber on the 64-bit service and YeniNumara locally.
        /// </summary>
        public TResult<string> NewNumber()
        {
            dynamic dto = Params.Get("dto");
            ItemSlipsCodeParam param = dto;
            if (param.Use64BitService)
            {
                try
                {
                    string faturaContainer = "{";
                    faturaContainer += "\"FtIrSip\": \"" + (int)param.DocumentType + "\"";
                    faturaContainer += "}";
                    // The same {"FtIrSip": "<n>"} container and serialized parameters are sent to
                    // the service's item-slip numbering call.
                    TBase64BitExecutionResponse resultB64 = My64BitServiceHelper.NewItemSlipsNumber(Auth, faturaContainer, param.Serialize());
                    if (resultB64.IsSuccess)
                        return new TResult<string>() { IsSuccessful = true, Data = resultB64.DataJson };
                    else
                        throw new Exception(resultB64.ErrorCode + ": " + resultB64.ErrorDescription);
                }
                catch (Exception ex)
                {
                    return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
                }
            }
            else
            {
                Fatura fatura = null;
                try
                {
                    fatura = Auth.NKernel.yeniFatura(Auth.NSirket, (TFaturaTip)param.DocumentType);
                    if (this.UseTrans) { fatura.TransactSupport = false; }
                    string number = "";
                    if (fatura.isAssigned())
                    {
                        // param.Code is passed to YeniNumara, and an unassigned Fatura leaves the
                        // result as an empty string with IsSuccessful true.
                        number = fatura.YeniNumara(param.Code);
                    }
                    return new TResult<string>() { IsSuccessful = true, Data = number };
                }
                catch (Exception ex)
                {
                    return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
                }
                finally
                {
                    DisposeComObject(fatura);
                }
            }
        }

        /// <summary>
        /// Returns the number produced by NoArtiBir from param.Code for the given document type.
        /// Unlike the two methods above, this one has no 64-bit service path and always uses the
        /// local kernel.
        /// </summary>
        public TResult<string> IncrementNumber()
        {
            dynamic dto = Params.Get("dto");
            ItemSlipsCodeParam param = dto;
            Fatura fatura = null;
            try
            {
                fatura = Auth.NKernel.yeniFatura(Auth.NSirket, (TFaturaTip)param.DocumentType);
                if (this.UseTrans) { fatura.TransactSupport = false; }
                string number = "";
                if (fatura.isAssigned())
                {
                    number = fatura.NoArtiBir(param.Code);
                }
                return new TResult<string>() { IsSuccessful = true, Data = number };
            }
            catch (Exception ex)
            {
                // Kernel errors become an Unknown error result. The Fatura is still released in
                // finally, whether the call succeeded or threw.
                return new TResult<string>(ErrorHelper.ErrorCode.Unknown, ex);
            }
            finally
            {
                DisposeComObject(fatura);
            }
        }

    }
}
