/*
 * Copies a planning model onto a NetOpenX50.PlanlamaKayitlari object, one field at a time. A value
 * is written only when the model carries it and it differs from what dal already holds. A nullable
 * member counts as carried when HasValue is true; every other member is tested with the
 * isAssigned() extension. The three dates KayitTarihi, DuzeltmeTarihi and BASTAR use a guarded
 * copy. If a copy fails with the OLE Automation date message it is retried once as a bare write;
 * otherwise the error is swallowed and the model's own date is set to DateTime.MinValue.
 */
using System;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using NetOpenX.Rest.Utils;

namespace NetOpenX.Rest.Model.NetOpenX
{
	[JXCLassAttribute("TBLCARISTOK", "STOK_KODU,CARI_KOD,YAPKOD,BASTAR,SUBE_KODU")]
    public partial class PlanningRecord : IModel {

	    /// <summary>
	    /// Changes dal in place and returns nothing. A member that is null or unassigned here
	    /// leaves dal's current value untouched, so a sparse model overlays only what it sets.
	    /// Setter exceptions outside the three date blocks are not caught, so they stop the copy
	    /// partway and leave earlier fields already written.
	    /// </summary>
	    public void ToComUpdated(ref NetOpenX50.PlanlamaKayitlari dal)
	    {		
			// The two nested ifs act as one condition. If TransactSupport is null, both are
			// skipped; if it is true and dal.TransactSupport is already true, the write is
			// skipped. Every nullable member below has this shape.
			if(this.TransactSupport.HasValue) 
			if(this.TransactSupport.Value!=dal.TransactSupport)
				dal.TransactSupport=this.TransactSupport.Value;
			
			// Members tested with isAssigned() are copied only when it returns true and the value
			// differs from dal's. A member it rejects is never copied, even if dal holds something
			// else.
			if(this.Stok_Kodu.isAssigned() && this.Stok_Kodu!=dal.Stok_Kodu)
				dal.Stok_Kodu=this.Stok_Kodu;
			
			if(this.CARI_KOD.isAssigned() && this.CARI_KOD!=dal.CARI_KOD)
				dal.CARI_KOD=this.CARI_KOD;
			
			if(this.CARISTOK_KODU.isAssigned() && this.CARISTOK_KODU!=dal.CARISTOK_KODU)
				dal.CARISTOK_KODU=this.CARISTOK_KODU;
			
			if(this.CARISTOKISMI.isAssigned() && this.CARISTOKISMI!=dal.CARISTOKISMI)
				dal.CARISTOKISMI=this.CARISTOKISMI;
			
			if(this.OLCU_BR.isAssigned() && this.OLCU_BR!=dal.OLCU_BR)
				dal.OLCU_BR=this.OLCU_BR;
			
			// Value is read only after HasValue confirms it, so reading it here cannot throw
			// InvalidOperationException for a null.
			if(this.Lot_Size.HasValue) 
			if(this.Lot_Size.Value!=dal.Lot_Size)
				dal.Lot_Size=this.Lot_Size.Value;
			
			if(this.TEDARIK_SURESI.HasValue) 
			if(this.TEDARIK_SURESI.Value!=dal.TEDARIK_SURESI)
				dal.TEDARIK_SURESI=this.TEDARIK_SURESI.Value;
			
			if(this.MINSIPARISMIKTARI.HasValue) 
			if(this.MINSIPARISMIKTARI.Value!=dal.MINSIPARISMIKTARI)
				dal.MINSIPARISMIKTARI=this.MINSIPARISMIKTARI.Value;
			
			if(this.Kilit.isAssigned() && this.Kilit!=dal.Kilit)
				dal.Kilit=this.Kilit;
			
			if(this.YUKLEME_PERIYOD_TIPI.isAssigned() && this.YUKLEME_PERIYOD_TIPI!=dal.YUKLEME_PERIYOD_TIPI)
				dal.YUKLEME_PERIYOD_TIPI=this.YUKLEME_PERIYOD_TIPI;
			
			if(this.YUKLEME_GUNU.HasValue) 
			if(this.YUKLEME_GUNU.Value!=dal.YUKLEME_GUNU)
				dal.YUKLEME_GUNU=this.YUKLEME_GUNU.Value;
			
			if(this.NAKLIYE_SURESI.HasValue) 
			if(this.NAKLIYE_SURESI.Value!=dal.NAKLIYE_SURESI)
				dal.NAKLIYE_SURESI=this.NAKLIYE_SURESI.Value;
			
			if(this.KESINLESME_PERIYOD_TIPI.isAssigned() && this.KESINLESME_PERIYOD_TIPI!=dal.KESINLESME_PERIYOD_TIPI)
				dal.KESINLESME_PERIYOD_TIPI=this.KESINLESME_PERIYOD_TIPI;
			
			if(this.KESINLESME_SURESI.HasValue) 
			if(this.KESINLESME_SURESI.Value!=dal.KESINLESME_SURESI)
				dal.KESINLESME_SURESI=this.KESINLESME_SURESI.Value;
			
			if(this.HABER_PERIYOD_TIPI.isAssigned() && this.HABER_PERIYOD_TIPI!=dal.HABER_PERIYOD_TIPI)
				dal.HABER_PERIYOD_TIPI=this.HABER_PERIYOD_TIPI;
			
			if(this.PLAN_HAFTA_SAYISI.HasValue) 
			if(this.PLAN_HAFTA_SAYISI.Value!=dal.PLAN_HAFTA_SAYISI)
				dal.PLAN_HAFTA_SAYISI=this.PLAN_HAFTA_SAYISI.Value;
			
			if(this.PLAN_AY_SAYISI.HasValue) 
			if(this.PLAN_AY_SAYISI.Value!=dal.PLAN_AY_SAYISI)
				dal.PLAN_AY_SAYISI=this.PLAN_AY_SAYISI.Value;
			
			if(this.DAGITIM_ORANI.HasValue) 
			if(this.DAGITIM_ORANI.Value!=dal.DAGITIM_ORANI)
				dal.DAGITIM_ORANI=this.DAGITIM_ORANI.Value;
			
			if(this.SIPARIS_POLITIKA.isAssigned() && this.SIPARIS_POLITIKA!=dal.SIPARIS_POLITIKA)
				dal.SIPARIS_POLITIKA=this.SIPARIS_POLITIKA;
			
			if(this.Yedek1.isAssigned() && this.Yedek1!=dal.Yedek1)
				dal.Yedek1=this.Yedek1;
			
			if(this.Yedek2.isAssigned() && this.Yedek2!=dal.Yedek2)
				dal.Yedek2=this.Yedek2;
			
			if(this.FAZTESORAN.HasValue) 
			if(this.FAZTESORAN.Value!=dal.FAZTESORAN)
				dal.FAZTESORAN=this.FAZTESORAN.Value;
			
			if(this.KayitYapanKul.isAssigned() && this.KayitYapanKul!=dal.KayitYapanKul)
				dal.KayitYapanKul=this.KayitYapanKul;
			
			// The comparison reads dal.KayitTarihi and the assignment writes it. The catch below
			// covers a failure from either step.
			if(this.KayitTarihi.HasValue) {
                try {
                    if (this.KayitTarihi.Value != dal.KayitTarihi)
                        dal.KayitTarihi = this.KayitTarihi.Value;
                }
                catch (Exception hyp)
                {
                    // The exception text is matched exactly; .NET uses this message when a
                    // DateTime cannot be converted to an OLE Automation date. Any other exception
                    // goes straight to the reset branch.
                    if (hyp.Message == "Not a legal OleAut date.")
                    {
                        try
                        {
                            // The retry writes without reading dal.KayitTarihi first, so a failure
                            // that came from the comparison does not stop the value from being
                            // stored.
                            dal.KayitTarihi = this.KayitTarihi.Value;
                        }
                        catch
                        {
                            // When the retry also fails, dal keeps its old date and this model's
                            // KayitTarihi becomes DateTime.MinValue. HasValue stays true, so a
                            // later call would try to copy MinValue.
                            this.KayitTarihi = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        // The exception is discarded here too; only the model's own date changes,
                        // never dal's.
                        this.KayitTarihi = DateTime.MinValue;
                    }
                }
            }
			
			if(this.DuzeltmeYapanKul.isAssigned() && this.DuzeltmeYapanKul!=dal.DuzeltmeYapanKul)
				dal.DuzeltmeYapanKul=this.DuzeltmeYapanKul;
			
			// DuzeltmeTarihi gets the same guarded copy as KayitTarihi, with its own separate
			// retry and reset.
			if(this.DuzeltmeTarihi.HasValue) {
                try {
                    if (this.DuzeltmeTarihi.Value != dal.DuzeltmeTarihi)
                        dal.DuzeltmeTarihi = this.DuzeltmeTarihi.Value;
                }
                catch (Exception hyt)
                {
                    // The exception text is matched exactly, just as for KayitTarihi.
                    if (hyt.Message == "Not a legal OleAut date.")
                    {
                        try
                        {
                            dal.DuzeltmeTarihi = this.DuzeltmeTarihi.Value;
                        }
                        catch
                        {
                            // A failed retry resets only this model's DuzeltmeTarihi to
                            // DateTime.MinValue; dal keeps its previous value.
                            this.DuzeltmeTarihi = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        this.DuzeltmeTarihi = DateTime.MinValue;
                    }
                }
            }
			
			// The plain compare-and-copy pattern resumes here. Each member is checked on its own,
			// whatever happened to the dates above.
			if(this.SATISKDVORANI.HasValue) 
			if(this.SATISKDVORANI.Value!=dal.SATISKDVORANI)
				dal.SATISKDVORANI=this.SATISKDVORANI.Value;
			
			if(this.ALISKDVORANI.HasValue) 
			if(this.ALISKDVORANI.Value!=dal.ALISKDVORANI)
				dal.ALISKDVORANI=this.ALISKDVORANI.Value;
			
			if(this.FAZLAURORAN.HasValue) 
			if(this.FAZLAURORAN.Value!=dal.FAZLAURORAN)
				dal.FAZLAURORAN=this.FAZLAURORAN.Value;
			
			if(this.ABCKODU.isAssigned() && this.ABCKODU!=dal.ABCKODU)
				dal.ABCKODU=this.ABCKODU;
			
			if(this.PERFORMANSKODU.isAssigned() && this.PERFORMANSKODU!=dal.PERFORMANSKODU)
				dal.PERFORMANSKODU=this.PERFORMANSKODU;
			
			if(this.Azami_Stok.HasValue) 
			if(this.Azami_Stok.Value!=dal.Azami_Stok)
				dal.Azami_Stok=this.Azami_Stok.Value;
			
			if(this.Asgari_Stok.HasValue) 
			if(this.Asgari_Stok.Value!=dal.Asgari_Stok)
				dal.Asgari_Stok=this.Asgari_Stok.Value;
			
			if(this.Kul_Mik.HasValue) 
			if(this.Kul_Mik.Value!=dal.Kul_Mik)
				dal.Kul_Mik=this.Kul_Mik.Value;
			
			if(this.YapKod.isAssigned() && this.YapKod!=dal.YapKod)
				dal.YapKod=this.YapKod;
			
			// Sube_Kodu is one of the attribute's listed columns but gets no special handling; it
			// is copied like any other nullable.
			if(this.Sube_Kodu.HasValue) 
			if(this.Sube_Kodu.Value!=dal.Sube_Kodu)
				dal.Sube_Kodu=this.Sube_Kodu.Value;
			
			if(this.ISLETME_KODU.HasValue) 
			if(this.ISLETME_KODU.Value!=dal.ISLETME_KODU)
				dal.ISLETME_KODU=this.ISLETME_KODU.Value;
			
			// Kull1N through Kull8N are eight nullable members, each with its own check, so
			// setting Kull3N alone changes only dal.Kull3N.
			if(this.Kull1N.HasValue) 
			if(this.Kull1N.Value!=dal.Kull1N)
				dal.Kull1N=this.Kull1N.Value;
			
			if(this.Kull2N.HasValue) 
			if(this.Kull2N.Value!=dal.Kull2N)
				dal.Kull2N=this.Kull2N.Value;
			
			if(this.Kull3N.HasValue) 
			if(this.Kull3N.Value!=dal.Kull3N)
				dal.Kull3N=this.Kull3N.Value;
			
			if(this.Kull4N.HasValue) 
			if(this.Kull4N.Value!=dal.Kull4N)
				dal.Kull4N=this.Kull4N.Value;
			
			if(this.Kull5N.HasValue) 
			if(this.Kull5N.Value!=dal.Kull5N)
				dal.Kull5N=this.Kull5N.Value;
			
			if(this.Kull6N.HasValue) 
			if(this.Kull6N.Value!=dal.Kull6N)
				dal.Kull6N=this.Kull6N.Value;
			
			if(this.Kull7N.HasValue) 
			if(this.Kull7N.Value!=dal.Kull7N)
				dal.Kull7N=this.Kull7N.Value;
			
			if(this.Kull8N.HasValue) 
			if(this.Kull8N.Value!=dal.Kull8N)
				dal.Kull8N=this.Kull8N.Value;
			
			// Kull1S through Kull8S use isAssigned() instead of HasValue, but follow the same
			// skip-if-equal rule one member at a time.
			if(this.Kull1S.isAssigned() && this.Kull1S!=dal.Kull1S)
				dal.Kull1S=this.Kull1S;
			
			if(this.Kull2S.isAssigned() && this.Kull2S!=dal.Kull2S)
				dal.Kull2S=this.Kull2S;
			
			if(this.Kull3S.isAssigned() && this.Kull3S!=dal.Kull3S)
				dal.Kull3S=this.Kull3S;
			
			if(this.Kull4S.isAssigned() && this.Kull4S!=dal.Kull4S)
				dal.Kull4S=this.Kull4S;
			
			if(this.Kull5S.isAssigned() && this.Kull5S!=dal.Kull5S)
				dal.Kull5S=this.Kull5S;
			
			if(this.Kull6S.isAssigned() && this.Kull6S!=dal.Kull6S)
				dal.Kull6S=this.Kull6S;
			
			if(this.Kull7S.isAssigned() && this.Kull7S!=dal.Kull7S)
				dal.Kull7S=this.Kull7S;
			
			if(this.Kull8S.isAssigned() && this.Kull8S!=dal.Kull8S)
				dal.Kull8S=this.Kull8S;
			
			// EXTRAINFO is copied whole when it is assigned and differs; it is not merged with
			// dal's existing value.
			if(this.EXTRAINFO.isAssigned() && this.EXTRAINFO!=dal.EXTRAINFO)
				dal.EXTRAINFO=this.EXTRAINFO;
			
			// BASTAR, also listed in the attribute, gets the third guarded date copy, identical in
			// structure to KayitTarihi.
			if(this.BASTAR.HasValue) {
                try {
                    if (this.BASTAR.Value != dal.BASTAR)
                        dal.BASTAR = this.BASTAR.Value;
                }
                catch (Exception hzn)
                {
                    // Only this exact message leads to the retry; any other exception goes to the
                    // reset below.
                    if (hzn.Message == "Not a legal OleAut date.")
                    {
                        try
                        {
                            // A bare write with no comparison, so reading dal.BASTAR cannot block
                            // it.
                            dal.BASTAR = this.BASTAR.Value;
                        }
                        catch
                        {
                            // If even the bare write fails, this model's BASTAR becomes
                            // DateTime.MinValue and dal.BASTAR is left unchanged.
                            this.BASTAR = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        // Any other error also resets the model's BASTAR and is not rethrown, so
                        // the method carries on with Oncelik.
                        this.BASTAR = DateTime.MinValue;
                    }
                }
            }
			
			// Copying continues normally after the date block whether or not BASTAR was written.
			if(this.Oncelik.HasValue) 
			if(this.Oncelik.Value!=dal.Oncelik)
				dal.Oncelik=this.Oncelik.Value;
			
			if(this.SIPARISKARSILAMA.isAssigned() && this.SIPARISKARSILAMA!=dal.SIPARISKARSILAMA)
				dal.SIPARISKARSILAMA=this.SIPARISKARSILAMA;
			
			if(this.SIPARISTAKIP.isAssigned() && this.SIPARISTAKIP!=dal.SIPARISTAKIP)
				dal.SIPARISTAKIP=this.SIPARISTAKIP;
			
			if(this.PlanlamaTipi.isAssigned() && this.PlanlamaTipi!=dal.PlanlamaTipi)
				dal.PlanlamaTipi=this.PlanlamaTipi;
			
			// MAXSIPARISMIKTARI is not checked against MINSIPARISMIKTARI copied earlier; each is
			// written exactly as given.
			if(this.MAXSIPARISMIKTARI.HasValue) 
			if(this.MAXSIPARISMIKTARI.Value!=dal.MAXSIPARISMIKTARI)
				dal.MAXSIPARISMIKTARI=this.MAXSIPARISMIKTARI.Value;
			
			if(this.ZAMANSKALASI.HasValue) 
			if(this.ZAMANSKALASI.Value!=dal.ZAMANSKALASI)
				dal.ZAMANSKALASI=this.ZAMANSKALASI.Value;
			
			if(this.TEDARIKCITERCIH.isAssigned() && this.TEDARIKCITERCIH!=dal.TEDARIKCITERCIH)
				dal.TEDARIKCITERCIH=this.TEDARIKCITERCIH;
			
			if(this.AUPSIPARISBAK.isAssigned() && this.AUPSIPARISBAK!=dal.AUPSIPARISBAK)
				dal.AUPSIPARISBAK=this.AUPSIPARISBAK;
			
			if(this.MALIYET.HasValue) 
			if(this.MALIYET.Value!=dal.MALIYET)
				dal.MALIYET=this.MALIYET.Value;
			
			if(this.KAPASITEPERYOTTIPI.isAssigned() && this.KAPASITEPERYOTTIPI!=dal.KAPASITEPERYOTTIPI)
				dal.KAPASITEPERYOTTIPI=this.KAPASITEPERYOTTIPI;
			
			if(this.KAPASITE.HasValue) 
			if(this.KAPASITE.Value!=dal.KAPASITE)
				dal.KAPASITE=this.KAPASITE.Value;
			
			if(this.TEDARIK_MIKTARI.HasValue) 
			if(this.TEDARIK_MIKTARI.Value!=dal.TEDARIK_MIKTARI)
				dal.TEDARIK_MIKTARI=this.TEDARIK_MIKTARI.Value;
			
			if(this.FASON.isAssigned() && this.FASON!=dal.FASON)
				dal.FASON=this.FASON;
			
			if(this.SAT_SIP_YONTEM.isAssigned() && this.SAT_SIP_YONTEM!=dal.SAT_SIP_YONTEM)
				dal.SAT_SIP_YONTEM=this.SAT_SIP_YONTEM;
			
			if(this.ISEMRI_YONTEM.isAssigned() && this.ISEMRI_YONTEM!=dal.ISEMRI_YONTEM)
				dal.ISEMRI_YONTEM=this.ISEMRI_YONTEM;
			
			// ORANLAMA_DONEMI follows the nullable pattern; the value is passed through without
			// any range check.
			if(this.ORANLAMA_DONEMI.HasValue) 
			if(this.ORANLAMA_DONEMI.Value!=dal.ORANLAMA_DONEMI)
				dal.ORANLAMA_DONEMI=this.ORANLAMA_DONEMI.Value;
			
			if(this.FASON_ISEMRI.isAssigned() && this.FASON_ISEMRI!=dal.FASON_ISEMRI)
				dal.FASON_ISEMRI=this.FASON_ISEMRI;
			
			if(this.KABULYUZDESI.HasValue) 
			if(this.KABULYUZDESI.Value!=dal.KABULYUZDESI)
				dal.KABULYUZDESI=this.KABULYUZDESI.Value;
			
			if(this.REZERV_BAK_TAKIP.isAssigned() && this.REZERV_BAK_TAKIP!=dal.REZERV_BAK_TAKIP)
				dal.REZERV_BAK_TAKIP=this.REZERV_BAK_TAKIP;
			
			if(this.ONEMSIZ_STOK.isAssigned() && this.ONEMSIZ_STOK!=dal.ONEMSIZ_STOK)
				dal.ONEMSIZ_STOK=this.ONEMSIZ_STOK;
			
			if(this.KESINLESEN_GUNCELLENMESIN.isAssigned() && this.KESINLESEN_GUNCELLENMESIN!=dal.KESINLESEN_GUNCELLENMESIN)
				dal.KESINLESEN_GUNCELLENMESIN=this.KESINLESEN_GUNCELLENMESIN;
			
			if(this.SIPARIS_ONAYLI.isAssigned() && this.SIPARIS_ONAYLI!=dal.SIPARIS_ONAYLI)
				dal.SIPARIS_ONAYLI=this.SIPARIS_ONAYLI;
			
			if(this.REC_ISEM_OLUS.isAssigned() && this.REC_ISEM_OLUS!=dal.REC_ISEM_OLUS)
				dal.REC_ISEM_OLUS=this.REC_ISEM_OLUS;
			
			// URET_GIRIS_DEPO and URET_CIKIS_DEPO are checked separately, so either can be updated
			// without the other.
			if(this.URET_GIRIS_DEPO.HasValue) 
			if(this.URET_GIRIS_DEPO.Value!=dal.URET_GIRIS_DEPO)
				dal.URET_GIRIS_DEPO=this.URET_GIRIS_DEPO.Value;
			
			if(this.URET_CIKIS_DEPO.HasValue) 
			if(this.URET_CIKIS_DEPO.Value!=dal.URET_CIKIS_DEPO)
				dal.URET_CIKIS_DEPO=this.URET_CIKIS_DEPO.Value;
			
			// This is the last member copied. The method then returns with no result or count
			// showing which fields of dal changed.
			if(this.URETIM_TRANSFER_SURESI.HasValue) 
			if(this.URETIM_TRANSFER_SURESI.Value!=dal.URETIM_TRANSFER_SURESI)
				dal.URETIM_TRANSFER_SURESI=this.URETIM_TRANSFER_SURESI.Value;
			
			
		}
	}

}
