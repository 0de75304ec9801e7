using System;
using NetOpenX.Rest.Core.Interface;
using Newtonsoft.Json;


using NetOpenX.Rest.Core.Models.Attributes;

using NetOpenX.Rest.Utils;




using NetOpenX50;


namespace NetOpenX.Rest.Model.NetOpenX
{
	public partial class ItemTransactions:IModel
	{


/// <summary>
/// Copies each supplied model field onto the COM stock transaction and writes a property only when
/// its value differs from what the object holds. A null nullable or an unassigned string means
/// "leave as is", so a partial payload never clears fields it did not send. The object is changed
/// in place through the ref parameter.
/// </summary>
public void ToComUpdated(ref NetOpenX50.StokHareket dal)
		{
// Fields are applied in a fixed order, one property at a time. Any property setter that depends on
// another field sees only the values written before it.
if( TransactSupport != null)
{
if(TransactSupport.Value != dal.TransactSupport)
{
dal.TransactSupport = TransactSupport.Value;
}
}
if( SonKayitNoAl != null)
{
if(SonKayitNoAl.Value != dal.SonKayitNoAl)
{
dal.SonKayitNoAl = SonKayitNoAl.Value;
}
}
// String fields are gated by UtiliyExtentions.isAssigned instead of a null check, so what counts
// as "not supplied" for strings follows that helper.
if( UtiliyExtentions.isAssigned(Stok_Kodu))
{
if(Stok_Kodu != dal.Stok_Kodu)
{
dal.Stok_Kodu = Stok_Kodu;
}
}
if( UtiliyExtentions.isAssigned(Fisno))
{
if(Fisno != dal.Fisno)
{
dal.Fisno = Fisno;
}
}
// Quantity fields are compared with exact equality, so any difference, however small, triggers a
// write.
if( Sthar_Gcmik != null)
{
if(Sthar_Gcmik.Value != dal.Sthar_Gcmik)
{
dal.Sthar_Gcmik = Sthar_Gcmik.Value;
}
}
if( Sthar_Gcmik2 != null)
{
if(Sthar_Gcmik2.Value != dal.Sthar_Gcmik2)
{
dal.Sthar_Gcmik2 = Sthar_Gcmik2.Value;
}
}
if( CEVRIM != null)
{
if(CEVRIM.Value != dal.CEVRIM)
{
dal.CEVRIM = CEVRIM.Value;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Gckod))
{
if(Sthar_Gckod != dal.Sthar_Gckod)
{
dal.Sthar_Gckod = Sthar_Gckod;
}
}
// Date fields are wrapped in try/catch because reading or writing the COM date can throw when a
// value cannot be converted to an OLE Automation date. An exception here never aborts the rest of
// the copy.
if(Sthar_Tarih !=null)
{
try
{
// The comparison reads the current value from the object first, so an exception can come from that
// read as well as from the write; the retry below writes without reading.
if(Sthar_Tarih.Value != dal.Sthar_Tarih)
{
dal.Sthar_Tarih = Sthar_Tarih.Value;
}
}
catch(Exception _exc)
{
// Only the exact message text "Not a legal OleAut date." triggers a second write attempt; any
// other failure skips the write. If the message text differs, for example under another UI
// culture, this branch is not taken.
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
// The retry assigns unconditionally, skipping the comparison whose read may have been what failed.
dal.Sthar_Tarih = Sthar_Tarih.Value;
}
catch
{
// On a second failure the model's own field is reset to DateTime.MinValue, not the COM object's.
// The COM date keeps its previous value, and the model afterwards shows that this date was not
// applied.
Sthar_Tarih = DateTime.MinValue;
}
}
else
{
// Any failure other than the OleAut one also resets only the model's field, without retrying the
// write.
Sthar_Tarih = DateTime.MinValue;
}}}
if( Sthar_Nf != null)
{
if(Sthar_Nf.Value != dal.Sthar_Nf)
{
dal.Sthar_Nf = Sthar_Nf.Value;
}
}
if( Sthar_Bf != null)
{
if(Sthar_Bf.Value != dal.Sthar_Bf)
{
dal.Sthar_Bf = Sthar_Bf.Value;
}
}
if( Sthar_Iaf != null)
{
if(Sthar_Iaf.Value != dal.Sthar_Iaf)
{
dal.Sthar_Iaf = Sthar_Iaf.Value;
}
}
if( Sthar_Kdv != null)
{
if(Sthar_Kdv.Value != dal.Sthar_Kdv)
{
dal.Sthar_Kdv = Sthar_Kdv.Value;
}
}
if( DEPO_KODU != null)
{
if(DEPO_KODU.Value != dal.DEPO_KODU)
{
dal.DEPO_KODU = DEPO_KODU.Value;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Aciklama))
{
if(Sthar_Aciklama != dal.Sthar_Aciklama)
{
dal.Sthar_Aciklama = Sthar_Aciklama;
}
}
if( Sthar_Satisk != null)
{
if(Sthar_Satisk.Value != dal.Sthar_Satisk)
{
dal.Sthar_Satisk = Sthar_Satisk.Value;
}
}
if( Sthar_Malfisk != null)
{
if(Sthar_Malfisk.Value != dal.Sthar_Malfisk)
{
dal.Sthar_Malfisk = Sthar_Malfisk.Value;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Ftirsip))
{
if(Sthar_Ftirsip != dal.Sthar_Ftirsip)
{
dal.Sthar_Ftirsip = Sthar_Ftirsip;
}
}
if( Sthar_Satisk2 != null)
{
if(Sthar_Satisk2.Value != dal.Sthar_Satisk2)
{
dal.Sthar_Satisk2 = Sthar_Satisk2.Value;
}
}
if( Liste_Fiat != null)
{
if(Liste_Fiat.Value != dal.Liste_Fiat)
{
dal.Liste_Fiat = Liste_Fiat.Value;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Htur))
{
if(Sthar_Htur != dal.Sthar_Htur)
{
dal.Sthar_Htur = Sthar_Htur;
}
}
if( Sthar_Dovtip != null)
{
if(Sthar_Dovtip.Value != dal.Sthar_Dovtip)
{
dal.Sthar_Dovtip = Sthar_Dovtip.Value;
}
}
if( PROMASYON_KODU != null)
{
if(PROMASYON_KODU.Value != dal.PROMASYON_KODU)
{
dal.PROMASYON_KODU = PROMASYON_KODU.Value;
}
}
if( Sthar_Dovfiat != null)
{
if(Sthar_Dovfiat.Value != dal.Sthar_Dovfiat)
{
dal.Sthar_Dovfiat = Sthar_Dovfiat.Value;
}
}
if( Sthar_Odegun != null)
{
if(Sthar_Odegun.Value != dal.Sthar_Odegun)
{
dal.Sthar_Odegun = Sthar_Odegun.Value;
}
}
if( STra_SatIsk3 != null)
{
if(STra_SatIsk3.Value != dal.STra_SatIsk3)
{
dal.STra_SatIsk3 = STra_SatIsk3.Value;
}
}
if( STra_SatIsk4 != null)
{
if(STra_SatIsk4.Value != dal.STra_SatIsk4)
{
dal.STra_SatIsk4 = STra_SatIsk4.Value;
}
}
if( STra_SatIsk5 != null)
{
if(STra_SatIsk5.Value != dal.STra_SatIsk5)
{
dal.STra_SatIsk5 = STra_SatIsk5.Value;
}
}
if( STra_SatIsk6 != null)
{
if(STra_SatIsk6.Value != dal.STra_SatIsk6)
{
dal.STra_SatIsk6 = STra_SatIsk6.Value;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Bgtip))
{
if(Sthar_Bgtip != dal.Sthar_Bgtip)
{
dal.Sthar_Bgtip = Sthar_Bgtip;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Kod1))
{
if(Sthar_Kod1 != dal.Sthar_Kod1)
{
dal.Sthar_Kod1 = Sthar_Kod1;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Kod2))
{
if(Sthar_Kod2 != dal.Sthar_Kod2)
{
dal.Sthar_Kod2 = Sthar_Kod2;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Sipnum))
{
if(Sthar_Sipnum != dal.Sthar_Sipnum)
{
dal.Sthar_Sipnum = Sthar_Sipnum;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Carikod))
{
if(Sthar_Carikod != dal.Sthar_Carikod)
{
dal.Sthar_Carikod = Sthar_Carikod;
}
}
if( UtiliyExtentions.isAssigned(Sthar_Sip_Turu))
{
if(Sthar_Sip_Turu != dal.Sthar_Sip_Turu)
{
dal.Sthar_Sip_Turu = Sthar_Sip_Turu;
}
}
if( UtiliyExtentions.isAssigned(Plasiyer_Kodu))
{
if(Plasiyer_Kodu != dal.Plasiyer_Kodu)
{
dal.Plasiyer_Kodu = Plasiyer_Kodu;
}
}
if( UtiliyExtentions.isAssigned(Ekalan_Neden))
{
if(Ekalan_Neden != dal.Ekalan_Neden)
{
dal.Ekalan_Neden = Ekalan_Neden;
}
}
if( UtiliyExtentions.isAssigned(Ekalan))
{
if(Ekalan != dal.Ekalan)
{
dal.Ekalan = Ekalan;
}
}
if( UtiliyExtentions.isAssigned(Ekalan1))
{
if(Ekalan1 != dal.Ekalan1)
{
dal.Ekalan1 = Ekalan1;
}
}
if( Redmik != null)
{
if(Redmik.Value != dal.Redmik)
{
dal.Redmik = Redmik.Value;
}
}
if( Redneden != null)
{
if(Redneden.Value != dal.Redneden)
{
dal.Redneden = Redneden.Value;
}
}
if( Sira != null)
{
if(Sira.Value != dal.Sira)
{
dal.Sira = Sira.Value;
}
}
if( STra_SIPKONT != null)
{
if(STra_SIPKONT.Value != dal.STra_SIPKONT)
{
dal.STra_SIPKONT = STra_SIPKONT.Value;
}
}
if( UtiliyExtentions.isAssigned(Ambar_Kabulno))
{
if(Ambar_Kabulno != dal.Ambar_Kabulno)
{
dal.Ambar_Kabulno = Ambar_Kabulno;
}
}
if( Firma_Dovtip != null)
{
if(Firma_Dovtip.Value != dal.Firma_Dovtip)
{
dal.Firma_Dovtip = Firma_Dovtip.Value;
}
}
if( Firma_Dovtut != null)
{
if(Firma_Dovtut.Value != dal.Firma_Dovtut)
{
dal.Firma_Dovtut = Firma_Dovtut.Value;
}
}
if( Firma_Dovmal != null)
{
if(Firma_Dovmal.Value != dal.Firma_Dovmal)
{
dal.Firma_Dovmal = Firma_Dovmal.Value;
}
}
if( UtiliyExtentions.isAssigned(Update_Kodu))
{
if(Update_Kodu != dal.Update_Kodu)
{
dal.Update_Kodu = Update_Kodu;
}
}
if( UtiliyExtentions.isAssigned(Irsaliye_No))
{
if(Irsaliye_No != dal.Irsaliye_No)
{
dal.Irsaliye_No = Irsaliye_No;
}
}
// Same date handling as for Sthar_Tarih: compare and write, one retry on the OleAut message, and
// on failure reset the model field to DateTime.MinValue.
if(Irsaliye_Tarih !=null)
{
try
{
if(Irsaliye_Tarih.Value != dal.Irsaliye_Tarih)
{
dal.Irsaliye_Tarih = Irsaliye_Tarih.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.Irsaliye_Tarih = Irsaliye_Tarih.Value;
}
catch
{
Irsaliye_Tarih = DateTime.MinValue;
}
}
else
{
Irsaliye_Tarih = DateTime.MinValue;
}}}
if( UtiliyExtentions.isAssigned(KOSULKODU))
{
if(KOSULKODU != dal.KOSULKODU)
{
dal.KOSULKODU = KOSULKODU;
}
}
if( Ecza_fat_tip != null)
{
if(Ecza_fat_tip.Value != dal.Ecza_fat_tip)
{
dal.Ecza_fat_tip = Ecza_fat_tip.Value;
}
}
// Same date handling as for Sthar_Tarih.
if(Sthar_Testar !=null)
{
try
{
if(Sthar_Testar.Value != dal.Sthar_Testar)
{
dal.Sthar_Testar = Sthar_Testar.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.Sthar_Testar = Sthar_Testar.Value;
}
catch
{
Sthar_Testar = DateTime.MinValue;
}
}
else
{
Sthar_Testar = DateTime.MinValue;
}}}
if( Olcubr != null)
{
if(Olcubr.Value != dal.Olcubr)
{
dal.Olcubr = Olcubr.Value;
}
}
// IncKeyNo is written like any other field when it is supplied and differs.
if( IncKeyNo != null)
{
if(IncKeyNo.Value != dal.IncKeyNo)
{
dal.IncKeyNo = IncKeyNo.Value;
}
}
// Same date handling as for Sthar_Tarih.
if(Vade_Tarihi !=null)
{
try
{
if(Vade_Tarihi.Value != dal.Vade_Tarihi)
{
dal.Vade_Tarihi = Vade_Tarihi.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.Vade_Tarihi = Vade_Tarihi.Value;
}
catch
{
Vade_Tarihi = DateTime.MinValue;
}
}
else
{
Vade_Tarihi = DateTime.MinValue;
}}}
if( UtiliyExtentions.isAssigned(Liste_No))
{
if(Liste_No != dal.Liste_No)
{
dal.Liste_No = Liste_No;
}
}
if( Baglanti_No != null)
{
if(Baglanti_No.Value != dal.Baglanti_No)
{
dal.Baglanti_No = Baglanti_No.Value;
}
}
if( Sube_Kodu != null)
{
if(Sube_Kodu.Value != dal.Sube_Kodu)
{
dal.Sube_Kodu = Sube_Kodu.Value;
}
}
if( UtiliyExtentions.isAssigned(Muh_Kodu))
{
if(Muh_Kodu != dal.Muh_Kodu)
{
dal.Muh_Kodu = Muh_Kodu;
}
}
if( UtiliyExtentions.isAssigned(S_Yedek1))
{
if(S_Yedek1 != dal.S_Yedek1)
{
dal.S_Yedek1 = S_Yedek1;
}
}
if( UtiliyExtentions.isAssigned(S_Yedek2))
{
if(S_Yedek2 != dal.S_Yedek2)
{
dal.S_Yedek2 = S_Yedek2;
}
}
if( F_Yedek3 != null)
{
if(F_Yedek3.Value != dal.F_Yedek3)
{
dal.F_Yedek3 = F_Yedek3.Value;
}
}
if( F_Yedek4 != null)
{
if(F_Yedek4.Value != dal.F_Yedek4)
{
dal.F_Yedek4 = F_Yedek4.Value;
}
}
if( F_Yedek5 != null)
{
if(F_Yedek5.Value != dal.F_Yedek5)
{
dal.F_Yedek5 = F_Yedek5.Value;
}
}
if( UtiliyExtentions.isAssigned(C_Yedek6))
{
if(C_Yedek6 != dal.C_Yedek6)
{
dal.C_Yedek6 = C_Yedek6;
}
}
if( B_Yedek7 != null)
{
if(B_Yedek7.Value != dal.B_Yedek7)
{
dal.B_Yedek7 = B_Yedek7.Value;
}
}
if( I_Yedek8 != null)
{
if(I_Yedek8.Value != dal.I_Yedek8)
{
dal.I_Yedek8 = I_Yedek8.Value;
}
}
if( L_Yedek9 != null)
{
if(L_Yedek9.Value != dal.L_Yedek9)
{
dal.L_Yedek9 = L_Yedek9.Value;
}
}
// Same date handling as for Sthar_Tarih.
if(D_YEDEK10 !=null)
{
try
{
if(D_YEDEK10.Value != dal.D_YEDEK10)
{
dal.D_YEDEK10 = D_YEDEK10.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.D_YEDEK10 = D_YEDEK10.Value;
}
catch
{
D_YEDEK10 = DateTime.MinValue;
}
}
else
{
D_YEDEK10 = DateTime.MinValue;
}}}
if( UtiliyExtentions.isAssigned(Proje_Kodu))
{
if(Proje_Kodu != dal.Proje_Kodu)
{
dal.Proje_Kodu = Proje_Kodu;
}
}
// Same date handling as for Sthar_Tarih.
if(FIYATTARIHI !=null)
{
try
{
if(FIYATTARIHI.Value != dal.FIYATTARIHI)
{
dal.FIYATTARIHI = FIYATTARIHI.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.FIYATTARIHI = FIYATTARIHI.Value;
}
catch
{
FIYATTARIHI = DateTime.MinValue;
}
}
else
{
FIYATTARIHI = DateTime.MinValue;
}}}
// Same date handling as for Sthar_Tarih.
if(KOSULTARIHI !=null)
{
try
{
if(KOSULTARIHI.Value != dal.KOSULTARIHI)
{
dal.KOSULTARIHI = KOSULTARIHI.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.KOSULTARIHI = KOSULTARIHI.Value;
}
catch
{
KOSULTARIHI = DateTime.MinValue;
}
}
else
{
KOSULTARIHI = DateTime.MinValue;
}}}
if( Satisk1tip != null)
{
if(Satisk1tip.Value != dal.Satisk1tip)
{
dal.Satisk1tip = Satisk1tip.Value;
}
}
if( Satisk2tip != null)
{
if(Satisk2tip.Value != dal.Satisk2tip)
{
dal.Satisk2tip = Satisk2tip.Value;
}
}
if( Satisk3tip != null)
{
if(Satisk3tip.Value != dal.Satisk3tip)
{
dal.Satisk3tip = Satisk3tip.Value;
}
}
if( Satisk4tip != null)
{
if(Satisk4tip.Value != dal.Satisk4tip)
{
dal.Satisk4tip = Satisk4tip.Value;
}
}
if( Satisk5tip != null)
{
if(Satisk5tip.Value != dal.Satisk5tip)
{
dal.Satisk5tip = Satisk5tip.Value;
}
}
if( Satisk6tip != null)
{
if(Satisk6tip.Value != dal.Satisk6tip)
{
dal.Satisk6tip = Satisk6tip.Value;
}
}
if( EXPORTTYPE != null)
{
if(EXPORTTYPE.Value != dal.EXPORTTYPE)
{
dal.EXPORTTYPE = EXPORTTYPE.Value;
}
}
if( Exportmik != null)
{
if(Exportmik.Value != dal.Exportmik)
{
dal.Exportmik = Exportmik.Value;
}
}
// Same date handling as for Sthar_Tarih.
if(DuzeltmeTarihi !=null)
{
try
{
if(DuzeltmeTarihi.Value != dal.DuzeltmeTarihi)
{
dal.DuzeltmeTarihi = DuzeltmeTarihi.Value;
}
}
catch(Exception _exc)
{
if( _exc.Message == "Not a legal OleAut date.")
{
try
{
dal.DuzeltmeTarihi = DuzeltmeTarihi.Value;
}
catch
{
DuzeltmeTarihi = DateTime.MinValue;
}
}
else
{
DuzeltmeTarihi = DateTime.MinValue;
}}}
if( UtiliyExtentions.isAssigned(OnayTipi))
{
if(OnayTipi != dal.OnayTipi)
{
dal.OnayTipi = OnayTipi;
}
}
if( OnayNum != null)
{
if(OnayNum.Value != dal.OnayNum)
{
dal.OnayNum = OnayNum.Value;
}
}
if( KKMalF != null)
{
if(KKMalF.Value != dal.KKMalF)
{
dal.KKMalF = KKMalF.Value;
}
}
if( Stra_IrsKont != null)
{
if(Stra_IrsKont.Value != dal.Stra_IrsKont)
{
dal.Stra_IrsKont = Stra_IrsKont.Value;
}
}
if( UtiliyExtentions.isAssigned(YapKod))
{
if(YapKod != dal.YapKod)
{
dal.YapKod = YapKod;
}
}
if( GirisDepoKodu != null)
{
if(GirisDepoKodu.Value != dal.GirisDepoKodu)
{
// This is the last field copied; fields added to the model need their own block here, or they are
// silently never sent to the COM object.
dal.GirisDepoKodu = GirisDepoKodu.Value;
}
}
		}}}
