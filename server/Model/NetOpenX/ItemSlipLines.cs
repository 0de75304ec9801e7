/*
 * Copies a line-item model onto a FatKalem object from the NetOpenX50 library, one field at a
 * time. For each field, ToCom checks whether the model carries a value and, only if it does,
 * writes the matching property on dal. Some fields are checked with isAssigned and copied as they
 * are; the rest are checked against null and unwrapped with .Value. Fields without a value leave
 * whatever dal already holds, so the call merges onto an existing line rather than replacing it.
 * Date fields sit in try/catch blocks that reset the model's own field and rethrow, which ends the
 * copy part-way.
 */
using Newtonsoft.Json;
using NetOpenX.Rest.Core.Extention;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using NetOpenX.Rest.Utils;
using NetOpenX50;
using System;

namespace NetOpenX.Rest.Model.NetOpenX

    {

        public partial class ItemSlipLines : IModel
        {




            /// <summary>
            /// dal is never reassigned here, so passing it by ref changes nothing for the caller's
            /// variable; all effects go through dal's property setters. Fields are written in
            /// source order, and the first exception ends the method. dal then keeps every field
            /// set before that point and none after it, so a caller that retries will find the
            /// earlier writes already in place.
            /// </summary>
            public void ToCom(ref FatKalem dal)
            {
                
                // Fields gated by isAssigned are copied without unwrapping. The nullable ones
                // below are gated by != null and unwrapped with .Value, so Sira = 3 writes 3 to
                // dal.Sira while Sira = null leaves dal.Sira as it was.
                if (StokKodu.isAssigned()) dal.StokKodu = this.StokKodu;
                if (Sira!=null) dal.Sira = this.Sira.Value;
                if (STra_FATIRSNO.isAssigned()) dal.STra_FATIRSNO = this.STra_FATIRSNO;
                // STra_GCMIK and STra_GCMIK2 are copied independently; setting one neither sets
                // nor clears the other on dal.
                if (STra_GCMIK!=null) dal.STra_GCMIK = this.STra_GCMIK.Value;

                if (STra_GCMIK2 != null) dal.STra_GCMIK2 = this.STra_GCMIK2.Value;
                if (CEVRIM!=null) dal.CEVRIM = this.CEVRIM.Value;
                if (STra_TAR != null) { 
                                       
                    try
                        {
                        // If the setter rejects the date, the catch writes DateTime.MinValue into
                        // this model's own STra_TAR, not into dal, and passes the rejection on, so
                        // the copy ends here and the caller reports the error. The same pattern
                        // repeats for every date field below.
                        dal.STra_TAR = (DateTime)STra_TAR;
                        }
                    catch (Exception)
                        {
                        // The field stays non-null, so calling ToCom again on the same object
                        // would try to set MinValue on dal.
                        STra_TAR = DateTime.MinValue;
                        // throw with no operand rethrows the original exception with its stack
                        // trace intact, so the caller sees the setter's own error rather than a
                        // new one.
                        throw;
                        }
                }

                // Plain copies like this one have no try/catch, so a setter that throws here ends
                // the method without changing any model field.
                if (STra_NF!=null) dal.STra_NF = this.STra_NF.Value;
                if (STra_BF!=null) dal.STra_BF = this.STra_BF.Value;

                if (STra_IAF!=null) dal.STra_IAF = this.STra_IAF.Value;
                if (STra_KDV!=null) dal.STra_KDV = this.STra_KDV.Value;

                if (STra_SatIsk != null) dal.STra_SatIsk = this.STra_SatIsk.Value;
                if (STra_SatIsk2 != null) dal.STra_SatIsk2 = this.STra_SatIsk2.Value;

                if (STra_MALFISK != null) dal.STra_MALFISK = this.STra_MALFISK.Value;

                if (STra_HTUR.isAssigned()) dal.STra_HTUR = this.STra_HTUR;

                // STra_DOVTIP and DOVTIP further down are separate properties, and each is copied
                // only from its own model field.
                if (STra_DOVTIP!=null) dal.STra_DOVTIP = this.STra_DOVTIP.Value;

                // PROMASYON_KODU is read without the this qualifier, which names the same member;
                // the result is the same as on the other lines.
                if (PROMASYON_KODU != null) dal.PROMASYON_KODU = PROMASYON_KODU.Value;

                if (STra_DOVFIAT != null) dal.STra_DOVFIAT = this.STra_DOVFIAT.Value;

                if (STra_ODEGUN != null) dal.STra_ODEGUN = this.STra_ODEGUN.Value;

                // Checks apply per field: STra_KOD1 may be written while STra_KOD2 is skipped, and
                // nothing in ToCom checks that related fields agree.
                if (STra_KOD1.isAssigned()) dal.STra_KOD1 = this.STra_KOD1;
                if (STra_KOD2.isAssigned()) dal.STra_KOD2 = this.STra_KOD2;

                if (STra_SIPNUM.isAssigned()) dal.STra_SIPNUM = this.STra_SIPNUM;

                if (STra_SIP_TURU.isAssigned()) dal.STra_SIP_TURU = this.STra_SIP_TURU;

                if (Plasiyer_Kodu.isAssigned()) dal.Plasiyer_Kodu = this.Plasiyer_Kodu;

                if (Ekalanneden.isAssigned()) dal.Ekalanneden = this.Ekalanneden;

                if (Ekalan.isAssigned()) dal.Ekalan = this.Ekalan;

                if (Ekalan1.isAssigned()) dal.Ekalan1 = this.Ekalan1;

                if (Stra_Otv != null) dal.Stra_Otv = this.Stra_Otv.Value;


                if (Redneden != null) dal.Redneden = this.Redneden.Value;

                if (STra_SIPKONT != null) dal.STra_SIPKONT = this.STra_SIPKONT.Value;

                if (Ambarkabulno.isAssigned()) dal.Ambarkabulno = this.Ambarkabulno;

                if (Firmadovtip != null) dal.Firmadovtip = this.Firmadovtip.Value;

                if (Firmadovtut != null) dal.Firmadovtut = this.Firmadovtut.Value;

                if (Firmadovmal != null) dal.Firmadovmal = this.Firmadovmal.Value;

                // Update_Kodu is copied like any other field; nothing in ToCom reads it to decide
                // which other fields to write.
                if (Update_Kodu.isAssigned()) dal.Update_Kodu = this.Update_Kodu;

                if (Irsaliyeno.isAssigned()) dal.Irsaliyeno = this.Irsaliyeno;

                // Same rule as STra_TAR: a rejected Irsaliyetar resets the model field to
                // DateTime.MinValue, leaves dal.Irsaliyetar untouched and is passed on.
                if (Irsaliyetar != null)
                {

                    try
                    {
                        dal.Irsaliyetar = (DateTime)Irsaliyetar;
                    }
                    catch (Exception)
                    {
                        Irsaliyetar = DateTime.MinValue;
                        throw;
                    }
                }

                // Stra_KosulK is checked with isAssigned and Ecza_fat_tip with a null check and
                // .Value, matching the two kinds of fields used throughout the method.
                if (Stra_KosulK.isAssigned()) dal.Stra_KosulK = this.Stra_KosulK;

                if (Ecza_fat_tip != null) dal.Ecza_fat_tip = this.Ecza_fat_tip.Value;

                // STra_testar follows the same reset-and-rethrow rule as the other date fields.
                if (STra_testar != null)
                {

                    try
                    {
                        dal.STra_testar = (DateTime)STra_testar;
                    }
                    catch (Exception)
                    {
                        STra_testar = DateTime.MinValue;
                        throw;
                    }
                }

                // Olcubr sits between two date blocks, so if Irsaliyetar or STra_testar throws,
                // Olcubr and everything after it stay unwritten on dal.
                if (Olcubr != null) dal.Olcubr = this.Olcubr.Value;

                // Same reset-on-reject rule for Vadetar; a rejected due date never reaches the
                // line, and the rejection is passed on.
                if (Vadetar != null)
                {

                    try
                    {
                        dal.Vadetar = (DateTime)Vadetar;
                    }
                    catch (Exception)
                    {
                        Vadetar = DateTime.MinValue;
                        throw;
                    }
                }

                if (Listeno.isAssigned()) dal.Listeno = this.Listeno;

                if (BaglantiNo != null) dal.BaglantiNo = this.BaglantiNo.Value;

                if (BrCevrim1 != null) dal.BrCevrim1 = this.BrCevrim1.Value;

                if (BrCevrim2 != null) dal.BrCevrim2 = this.BrCevrim2.Value;

                if (Yed_Bf != null) dal.Yed_Bf = this.Yed_Bf.Value;

                if (STra_BGTIP.isAssigned()) dal.STra_BGTIP = this.STra_BGTIP;

                if (MuhasebeKodu.isAssigned()) dal.MuhasebeKodu = this.MuhasebeKodu;

                if (ReferansKodu.isAssigned()) dal.ReferansKodu = this.ReferansKodu;

                if (C_Yedek6.isAssigned()) dal.C_Yedek6 = this.C_Yedek6;

                if (ProjeKodu.isAssigned()) dal.ProjeKodu = this.ProjeKodu;


                if (STra_FTIRSIP.isAssigned()) dal.STra_FTIRSIP = this.STra_FTIRSIP;

                if (STra_CARI_KOD.isAssigned()) dal.STra_CARI_KOD = this.STra_CARI_KOD;

                if (STra_GC.isAssigned()) dal.STra_GC = this.STra_GC;

                // DEPO_KODU and Gir_Depo_Kodu are copied through .Value, so a value of 0 is still
                // written; only null skips the field.
                if (DEPO_KODU != null) dal.DEPO_KODU = this.DEPO_KODU.Value;

                if (Gir_Depo_Kodu != null) dal.Gir_Depo_Kodu = this.Gir_Depo_Kodu.Value;

                if (STra_ACIK.isAssigned()) dal.STra_ACIK = this.STra_ACIK;

                if (Stra_OnayTipi.isAssigned()) dal.Stra_OnayTipi = this.Stra_OnayTipi;

                if (Stra_OnayNum != null) dal.Stra_OnayNum = this.Stra_OnayNum.Value;

                if (Stra_SubeKodu != null) dal.Stra_SubeKodu = this.Stra_SubeKodu.Value;

                if (Stok_IsletmeKod != null) dal.Stok_IsletmeKod = this.Stok_IsletmeKod.Value;

                if (Stok_SubeKod != null) dal.Stok_SubeKod = this.Stok_SubeKod.Value;

                if (Stra_Exporttype != null) dal.Stra_Exporttype = this.Stra_Exporttype.Value;

                // IncKeyNo and IncKeyNo2 are written from the model like the other fields; ToCom
                // never reads anything back from dal.
                if (IncKeyNo != null) dal.IncKeyNo = this.IncKeyNo.Value;

                if (IncKeyNo2 != null) dal.IncKeyNo2 = this.IncKeyNo2.Value;

                if (TesMik != null) dal.TesMik = this.TesMik.Value;

                if (TesMFMik != null) dal.TesMFMik = this.TesMFMik.Value;

                if (MALADI.isAssigned()) dal.MALADI = this.MALADI;

                if (SATREF_KOD.isAssigned()) dal.SATREF_KOD = this.SATREF_KOD;

                if (STOK_GRKOD.isAssigned()) dal.STOK_GRKOD = this.STOK_GRKOD;

                if (STOK_FIYATKODU.isAssigned()) dal.STOK_FIYATKODU = this.STOK_FIYATKODU;

                if (STMUHDKOD != null) dal.STMUHDKOD = this.STMUHDKOD.Value;

                if (SONGIRBFIAT != null) dal.SONGIRBFIAT = this.SONGIRBFIAT.Value;

                if (OBR1.isAssigned()) dal.OBR1 = this.OBR1;

                if (OBR2.isAssigned()) dal.OBR2 = this.OBR2;

                if (OBR3.isAssigned()) dal.OBR3 = this.OBR3;

                if (SabitDepKod != null) dal.SabitDepKod = this.SabitDepKod.Value;

                if (DOVTIP != null) dal.DOVTIP = this.DOVTIP.Value;

                if (DOVIZ_TURU != null) dal.DOVIZ_TURU = this.DOVIZ_TURU.Value;

                // The seven Fiyatlar fields are independent: a model carrying only Fiyatlar3
                // writes that one and leaves the other six on dal unchanged.
                if (Fiyatlar1 != null) dal.Fiyatlar1 = this.Fiyatlar1.Value;

                if (Fiyatlar2 != null) dal.Fiyatlar2 = this.Fiyatlar2.Value;

                if (Fiyatlar3 != null) dal.Fiyatlar3 = this.Fiyatlar3.Value;

                if (Fiyatlar4 != null) dal.Fiyatlar4 = this.Fiyatlar4.Value;

                if (Fiyatlar5 != null) dal.Fiyatlar5 = this.Fiyatlar5.Value;

                if (Fiyatlar6 != null) dal.Fiyatlar6 = this.Fiyatlar6.Value;

                if (Fiyatlar7 != null) dal.Fiyatlar7 = this.Fiyatlar7.Value;

                // Kilit, like the other isAssigned fields, is copied without .Value.
                if (Kilit.isAssigned()) dal.Kilit = this.Kilit;

                if (SatisKDVOran != null) dal.SatisKDVOran = this.SatisKDVOran.Value;

                if (AlisKDVOran != null) dal.AlisKDVOran = this.AlisKDVOran.Value;

                // Isk_Flag is the one field converted rather than copied: its value goes through
                // ToJEnum and the result is cast to TFatKalemIskTipi before it reaches the setter.
                if (Isk_Flag != null) dal.Isk_Flag = ((TFatKalemIskTipi)Isk_Flag.Value.ToJEnum());

                if (SipTesKont != null) dal.SipTesKont = this.SipTesKont.Value;

                if (Mamulmu.isAssigned()) dal.Mamulmu = this.Mamulmu;

                if (SeriTakibi.isAssigned()) dal.SeriTakibi = this.SeriTakibi;

                if (Stra_Exportmik != null) dal.Stra_Exportmik = this.Stra_Exportmik.Value;

                if (STra_SatIsk3 != null) dal.STra_SatIsk3 = this.STra_SatIsk3.Value;

                // Stra_KosTar and Stra_FiyatTar use separate try blocks, so if Stra_FiyatTar is
                // rejected, Stra_KosTar has already been written to dal and keeps its new value.
                if (Stra_KosTar != null)
                {

                    try
                    {
                        dal.Stra_KosTar = (DateTime)Stra_KosTar;
                    }
                    catch (Exception)
                    {
                        Stra_KosTar = DateTime.MinValue;
                        throw;
                    }
                }

                if (Stra_FiyatTar != null)
                {

                    try
                    {
                        dal.Stra_FiyatTar = (DateTime)Stra_FiyatTar;
                    }
                    catch (Exception)
                    {
                        Stra_FiyatTar = DateTime.MinValue;
                        throw;
                    }
                }

                if (S_Yedek2.isAssigned()) dal.S_Yedek2 = this.S_Yedek2;

                if (Kul_Mik != null) dal.Kul_Mik = this.Kul_Mik.Value;

                if (Fiat_birimi != null) dal.Fiat_birimi = this.Fiat_birimi.Value;

                if (Satici_Kodu.isAssigned()) dal.Satici_Kodu = this.Satici_Kodu;

                if (Sat_IskTipleri1 != null) dal.Sat_IskTipleri1 = this.Sat_IskTipleri1.Value;

                if (Sat_IskTipleri2 != null) dal.Sat_IskTipleri2 = this.Sat_IskTipleri2.Value;

                if (Sat_IskTipleri3 != null) dal.Sat_IskTipleri3 = this.Sat_IskTipleri3.Value;

                if (Koli_Inc != null) dal.Koli_Inc = this.Koli_Inc.Value;

                if (KoliStok != null) dal.KoliStok = this.KoliStok.Value;

                if (Tur.isAssigned()) dal.Tur = this.Tur;

                // If Stra_FiiliTar is rejected, the model field becomes DateTime.MinValue and the
                // later fields, starting with BirimPuan, are not written.
                if (Stra_FiiliTar != null)
                {

                    try
                    {
                        dal.Stra_FiiliTar = (DateTime)Stra_FiiliTar;
                    }
                    catch (Exception)
                    {
                        Stra_FiiliTar = DateTime.MinValue;
                        throw;
                    }
                }

                if (BirimPuan != null) dal.BirimPuan = this.BirimPuan.Value;

                if (PuanDeger != null) dal.PuanDeger = this.PuanDeger.Value;

                if (KalemGenIskOran1 != null) dal.KalemGenIskOran1 = this.KalemGenIskOran1.Value;

                if (KalemGenIskOran2 != null) dal.KalemGenIskOran2 = this.KalemGenIskOran2.Value;

                if (KalemGenIskOran3 != null) dal.KalemGenIskOran3 = this.KalemGenIskOran3.Value;

                if (OtvFlag != null) dal.OtvFlag = this.OtvFlag.Value;

                if (Otvtut != null) dal.Otvtut = this.Otvtut.Value;

                // The STra_SatIsk fields are not written in one place: 1 and 2 come early, 3
                // follows Stra_Exportmik and 4 to 6 come here. A rejected date between them
                // therefore decides which of them are applied.
                if (STra_SatIsk4 != null) dal.STra_SatIsk4 = this.STra_SatIsk4.Value;

                if (STra_SatIsk5 != null) dal.STra_SatIsk5 = this.STra_SatIsk5.Value;

                if (STra_SatIsk6 != null) dal.STra_SatIsk6 = this.STra_SatIsk6.Value;

                if (Kull1S.isAssigned()) dal.Kull1S = this.Kull1S;

                if (KKMalF != null) dal.KKMalF = this.KKMalF.Value;

                if (Stra_FiyatBirimi != null) dal.Stra_FiyatBirimi = this.Stra_FiyatBirimi.Value;

                if (Stra_IrsKont != null) dal.Stra_IrsKont = this.Stra_IrsKont.Value;

                if (SatisKilit.isAssigned()) dal.SatisKilit = this.SatisKilit;

                if (Payda_1 != null) dal.Payda_1 = this.Payda_1.Value;

                // If D_YEDEK10 is rejected, Sat_IskTipleri4 to 6 below are skipped, although
                // Sat_IskTipleri1 to 3 above were already written.
                if (D_YEDEK10 != null)
                {

                    try
                    {
                        dal.D_YEDEK10 = (DateTime)D_YEDEK10;
                    }
                    catch (Exception)
                    {
                        D_YEDEK10 = DateTime.MinValue;
                        throw;
                    }
                }

                if (Sat_IskTipleri4 != null) dal.Sat_IskTipleri4 = this.Sat_IskTipleri4.Value;

                if (Sat_IskTipleri5 != null) dal.Sat_IskTipleri5 = this.Sat_IskTipleri5.Value;

                if (Sat_IskTipleri6 != null) dal.Sat_IskTipleri6 = this.Sat_IskTipleri6.Value;

                if (YapKod.isAssigned()) dal.YapKod = this.YapKod;

                if (Stra_OTVFiat != null) dal.Stra_OTVFiat = this.Stra_OTVFiat.Value;

                if (BolgeFark != null) dal.BolgeFark = this.BolgeFark.Value;

                // KunyeNo, MalSahibi and MalSahibiTCKNO are three separate isAssigned checks, so
                // any subset of them may be written.
                if (KunyeNo.isAssigned()) dal.KunyeNo = this.KunyeNo;

                if (MalSahibi.isAssigned()) dal.MalSahibi = this.MalSahibi;

                if (MalSahibiTCKNO.isAssigned()) dal.MalSahibiTCKNO = this.MalSahibiTCKNO;

                if (GEKAPTutar != null) dal.GEKAPTutar = this.GEKAPTutar.Value;

                if (GEKAPAmbTutar != null) dal.GEKAPAmbTutar = this.GEKAPAmbTutar.Value;

                if (KalemStopajOran != null) dal.KalemStopajOran = this.KalemStopajOran.Value;

                // SevkSubeDepo is nullable and copied only when non-null, like the other numeric
                // fields in this run.
                if (SevkSubeDepo != null) dal.SevkSubeDepo = this.SevkSubeDepo.Value;

                if (MusteriyeSevk.isAssigned()) dal.MusteriyeSevk = this.MusteriyeSevk;

                if (SarjSeri.isAssigned()) dal.SarjSeri = this.SarjSeri;

                // IadeFaturaNo is written before IadeFaturaTarihi is tried, so a rejected date
                // still leaves the number set on dal.
                if (IadeFaturaNo.isAssigned()) dal.IadeFaturaNo = this.IadeFaturaNo;

                // Same reset-on-reject rule for IadeFaturaTarihi, the last field copied; if it is
                // rejected the method throws after every other field was written.
                if (IadeFaturaTarihi != null)
                {

                    try
                    {
                        dal.IadeFaturaTarihi = (DateTime)IadeFaturaTarihi;
                    }
                    catch (Exception)
                    {
                        // After this reset, a caller that inspects the model once the exception
                        // arrives sees DateTime.MinValue instead of the rejected date.
                        IadeFaturaTarihi = DateTime.MinValue;
                        throw;
                    }
                }

            }


        }
    }
