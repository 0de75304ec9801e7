/*
 * Sends invoice, order and statement operations to a separate HTTP service, and declares the JSON
 * shapes for invoice lines, line details and invoice extras. Each call method builds a JSON body,
 * creates its own HttpClient whose base address comes from OAuthItem.Dorlevel64BitServiceAddress,
 * posts to a path under that address and waits on the result. The reply is then deserialized into
 * TBase64BitExecutionResponse. Most bodies nest whole JSON documents as escaped string values next
 * to the session info; the statement methods post the caller's JSON unchanged. Only
 * ServiceHealthCheck catches exceptions; the other methods let network, address and parse failures
 * reach the caller.
 */
using NetOpenX.Rest.Core.Models.OAuth;
using NetOpenX.Rest.Utils.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// Reply shape shared by every companion-service call; DataJson carries the payload as a
    /// string.
    /// </summary>
    public class TBase64BitExecutionResponse
    {
        /// <summary>
        /// ServiceHealthCheck reads only this flag. The other methods return the whole object, so
        /// their callers must check it themselves.
        /// </summary>
        public bool IsSuccess { get; set; }
        public string ErrorDescription { get; set; }
        /// <summary>
        /// This is a string, not the ErrorHelper.ErrorCode enum, so comparing it with that enum
        /// needs an explicit conversion.
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// This field holds JSON text that the caller must parse again into its own type.
        /// </summary>
        public string DataJson { get; set; }
    }
    /// <summary>
    /// Holds no fields. Every method builds its own client and headers, so nothing is shared
    /// between calls.
    /// </summary>
    public static class My64BitServiceHelper
    {
        /// <summary>
        /// Reports whether the companion service answers HealthCheck with IsSuccess true; any
        /// exception, including a bad address or unreachable host, yields false.
        /// </summary>
        public static bool ServiceHealthCheck(string pServiceAddress)
        {
            try
            {
                // Unlike the methods below, this request carries no Trustedkey or Accept-Encoding
                // header.
                HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(pServiceAddress) };
                using (System.Threading.Tasks.Task<HttpResponseMessage> responseMsgTask = client.GetAsync(client.BaseAddress + "HealthCheck"))
                {
                    // Blocks on .Result for both the request and the body read, so the calling
                    // thread waits for the whole round trip.
                    return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsgTask.Result.Content.ReadAsStringAsync().Result).IsSuccess;
                }
            }
            catch (Exception)
            {
                // A false result does not separate an unreachable service from one that answered
                // with IsSuccess false.
                return false;
            }
        }

        /// <summary>
        /// Sends the invoice JSON, the general document JSON and the session info to SaveItemSlips
        /// and returns the parsed reply.
        /// </summary>
        public static TBase64BitExecutionResponse SaveItemSlips(OAuthItem Auth, string pGnlFatJson, string pFaturaJson)
        {
            // The body is assembled by hand instead of serializing an object. For example, a
            // pFaturaJson of {"a":1} is written as "{\"a\":1}", so the body reads
            // {"FaturaJson":"{\"a\":1}",...} and the service has to parse each value a second
            // time.
            StringBuilder strBuilder = new StringBuilder();
            // Each argument goes in as a JSON string value, quoted and escaped by JsonConvert, so
            // quotes and backslashes in the nested JSON reach the service unchanged.
            strBuilder.Append("{\"FaturaJson\":");
            strBuilder.Append(JsonConvert.ToString(pFaturaJson));
            strBuilder.Append(",\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            // If Auth is null, this line throws a NullReferenceException before any request is
            // made.
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            // A fresh client per call with an Accept-Encoding header and a Trustedkey header built
            // from LogoCrypt.GenerateKey; every method below repeats this setup.
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate"},{"Trustedkey",LogoCrypt.GenerateKey("DORLEVEL")} } };
            // StringContent with this media type sends Content-Type application/json with charset
            // utf-8.
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            // Blocking wait; if no response arrives, the exception surfaces wrapped in an
            // AggregateException and is not caught here.
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "SaveItemSlips", QueryContent).Result)
            {
                // The body is deserialized whatever the HTTP status, so the error reply must use
                // the same response shape.
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Same body as SaveItemSlips but posts to CalculateItemSlips.
        /// </summary>
        public static TBase64BitExecutionResponse CalculateItemSlips(OAuthItem Auth, string pGnlFatJson, string pFaturaJson)
        {
            // Differs from SaveItemSlips only in the path segment, so a field added to one body
            // must be added to the other by hand.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"FaturaJson\":");
            strBuilder.Append(JsonConvert.ToString(pFaturaJson));
            strBuilder.Append(",\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            // GenerateKey runs once per request, so each call sends a newly produced header value.
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" },{ "Trustedkey",LogoCrypt.GenerateKey("DORLEVEL")} } } ;
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            // A failure to connect surfaces from .Result as an AggregateException, since nothing
            // here catches it.
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "CalculateItemSlips", QueryContent).Result)
            {
                // The HTTP status is not checked. A reply body that lacks the shared fields
                // deserializes to whatever the serializer leaves at defaults.
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Needs only the general document JSON and session info; posts to DeleteItemSlips.
        /// </summary>
        public static TBase64BitExecutionResponse DeleteItemSlips(OAuthItem Auth, string pGnlFatJson)
        {
            // The body has no FaturaJson key, only
            // {"GnlFatJson":"...","NetSessionInfoJson":"..."}.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            // Delete and Get post identical bodies, so the path alone selects the operation.
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "DeleteItemSlips", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Same body as DeleteItemSlips; posts to GetItemSlips.
        /// </summary>
        public static TBase64BitExecutionResponse GetItemSlips(OAuthItem Auth, string pGnlFatJson)
        {
            // Same two keys as DeleteItemSlips; only the path below differs.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "GetItemSlips", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Carries two general document bodies, one for the invoice and one for the delivery note,
        /// and posts to IrsToFat, not a path named after this method.
        /// </summary>
        public static TBase64BitExecutionResponse IrsaliyeToFatura(OAuthItem Auth, string pGnlFatJsonFatura, string pFaturaJson, string pGnlFatJsonIrsaliye)
        {
            // The signature order (invoice general JSON, invoice options, delivery note JSON)
            // differs from the key order in the body. All three are strings, so swapping two
            // arguments still compiles and sends each one under the wrong key.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"FaturaJson\":");
            strBuilder.Append(JsonConvert.ToString(pFaturaJson));
            strBuilder.Append(",\"GnlFatJsonFatura\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJsonFatura));
            strBuilder.Append(",\"GnlFatJsonIrsaliye\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJsonIrsaliye));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            // The path is the short IrsToFat, so searching the service for the method name will
            // not find it.
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "IrsToFat", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }
        /// <summary>
        /// Carries the target and the source order general JSON; posts to SiparisToIrsFat.
        /// </summary>
        public static TBase64BitExecutionResponse SiparisToIrsaliyeFatura(OAuthItem Auth, string pGnlFatJsonIrsFat, string pFaturaJson, string pGnlFatJsonSiparis)
        {
            // As in IrsaliyeToFatura, three string parameters of the same type make a swapped
            // argument compile silently. Here the target goes under GnlFatJsonIrsFat and the
            // source order under GnlFatJsonSiparis.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"FaturaJson\":");
            strBuilder.Append(JsonConvert.ToString(pFaturaJson));
            strBuilder.Append(",\"GnlFatJsonIrsFat\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJsonIrsFat));
            strBuilder.Append(",\"GnlFatJsonSiparis\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJsonSiparis));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "SiparisToIrsFat", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Body puts ItemSlipsCodeParamJson first; posts to NewEItemSlipsNumber.
        /// </summary>
        public static TBase64BitExecutionResponse NewEItemSlipsNumber(OAuthItem Auth, string pGnlFatJson, string pItemSlipsCodeParamJson)
        {
            // ItemSlipsCodeParamJson is written first. Key order does not change meaning to a
            // standard JSON parser.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"ItemSlipsCodeParamJson\":");
            strBuilder.Append(JsonConvert.ToString(pItemSlipsCodeParamJson));
            strBuilder.Append(",\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "NewEItemSlipsNumber", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }
        /// <summary>
        /// Posts dataJson as the whole body, with no session info added; forUpdate switches the
        /// endpoint from Save to UpdateStatementsHeader.
        /// </summary>
        public static TBase64BitExecutionResponse SaveStatmentsHeader(OAuthItem Auth, string dataJson, bool forUpdate)
        {
            // dataJson must already be a complete JSON document, because it is neither wrapped nor
            // escaped. Any session data the service needs has to be inside it.
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(dataJson, Encoding.UTF8, "application/json");
            // The endpoint is spelled "Statements" while the method names say "Statments".
            string method = "SaveStatementsHeader";
            // With forUpdate false the request goes to SaveStatementsHeader; only true switches it
            // to UpdateStatementsHeader.
            if (forUpdate)
            {
                method = "UpdateStatementsHeader";
            }
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + method, QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }
        /// <summary>
        /// Posts dataJson unchanged to DeleteStatementsHeader.
        /// </summary>
        public static TBase64BitExecutionResponse DeleteStatmentsHeader(OAuthItem Auth, string dataJson)
        {
            // Same setup as SaveStatmentsHeader, with the delete path fixed.
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(dataJson, Encoding.UTF8, "application/json");
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "DeleteStatementsHeader", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Same body as NewEItemSlipsNumber but posts to NewItemSlipsNumber.
        /// </summary>
        public static TBase64BitExecutionResponse NewItemSlipsNumber(OAuthItem Auth, string pGnlFatJson, string pItemSlipsCodeParamJson)
        {
            // The body matches NewEItemSlipsNumber key for key. Which number the reply carries
            // depends only on the path the service receives.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("{\"ItemSlipsCodeParamJson\":");
            strBuilder.Append(JsonConvert.ToString(pItemSlipsCodeParamJson));
            strBuilder.Append(",\"GnlFatJson\":");
            strBuilder.Append(JsonConvert.ToString(pGnlFatJson));
            strBuilder.Append(",\"NetSessionInfoJson\":");
            strBuilder.Append(JsonConvert.ToString(Auth.NetSessionInfo));
            strBuilder.Append("}");
            HttpClient client = new HttpClient(new HttpClientHandler()) { BaseAddress = new Uri(Auth.Dorlevel64BitServiceAddress), DefaultRequestHeaders = { { "Accept-Encoding", "gzip, deflate" }, { "Trustedkey", LogoCrypt.GenerateKey("DORLEVEL") } } };
            var QueryContent = new StringContent(strBuilder.ToString(), Encoding.UTF8, "application/json");
            using (HttpResponseMessage responseMsg = client.PostAsync(client.BaseAddress + "NewItemSlipsNumber", QueryContent).Result)
            {
                return JSonSerializer<TBase64BitExecutionResponse>.DeSerialize(responseMsg.Content.ReadAsStringAsync().Result);
            }
        }
    }


    /// <summary>
    /// When read from JSON, a missing EFaturaCari stays false and a missing Kod stays null.
    /// </summary>
    public class CariJson
    {
        public string Kod { get; set; }
        public bool EFaturaCari { get; set; }
    }

    /// <summary>
    /// Two doubles. GenIsk below has the same pair plus an int Tip.
    /// </summary>
    public class DovGenIsk
    {
        public double T { get; set; }
        public double O { get; set; }
    }

    /// <summary>
    /// Sixteen Acik strings declared out of numeric order. Only the property names matter for
    /// name-based JSON, so reordering them is harmless, while renaming one changes its key.
    /// </summary>
    public class Fatuek
    {
        public string Acik9 { get; set; }
        public string Acik8 { get; set; }
        public string Acik7 { get; set; }
        public string Acik6 { get; set; }
        public string Acik5 { get; set; }
        public string Acik4 { get; set; }
        public string Acik3 { get; set; }
        public string Acik2 { get; set; }
        public string Acik1 { get; set; }
        public string OKCFISTIP { get; set; }
        public string OKCSERINO { get; set; }
        public string Acik16 { get; set; }
        public string Acik15 { get; set; }
        public string Acik14 { get; set; }
        public string Acik13 { get; set; }
        public string Acik12 { get; set; }
        public string Acik11 { get; set; }
        public string Acik10 { get; set; }
        public string OKCFISNO { get; set; }
        /// <summary>
        /// OKCTARIH is an int, so it is not parsed as a date.
        /// </summary>
        public int OKCTARIH { get; set; }
    }

    public class GenIsk
    {
        /// <summary>
        /// Tip is the only member that DovGenIsk lacks.
        /// </summary>
        public int Tip { get; set; }
        public double T { get; set; }
        public double O { get; set; }
    }

    /// <summary>
    /// Two ints that default to 0 when absent, so 0 and a missing value cannot be told apart.
    /// </summary>
    public class GirisCikisKod
    {
        public int Giris { get; set; }
        public int Cikis { get; set; }
    }

    /// <summary>
    /// One line item. GnlFatJson uses it for both Kalem and YedekKalem. Value-type fields read 0 or
    /// false when absent from the JSON, while list and object fields stay null, so code reading
    /// them must allow for null.
    /// </summary>
    public class Kalem
    {
        public int Stra_Exporttype { get; set; }
        public string Mamulmu { get; set; }
        public double Stra_OTVFiyat { get; set; }
        /// <summary>
        /// Fields such as Irsaliyetar, Vadetar, STra_TAR and Stra_FiyatTar are ints here, not
        /// DateTime values.
        /// </summary>
        public int Irsaliyetar { get; set; }
        public string Listeno { get; set; }
        /// <summary>
        /// Holds ints, so fractional rates cannot be stored, unlike the double STra_SatIsk fields
        /// further down.
        /// </summary>
        public List<int> KalemGenIskOran { get; set; }
        public string Update_kodu { get; set; }
        public int IncKeyNo { get; set; }
        public double SatisKDVOran { get; set; }
        public double TesMik { get; set; }
        public string Tur { get; set; }
        public List<string> OBR { get; set; }
        public int STra_ODEGUN { get; set; }
        public int Vadetar { get; set; }
        public string STra_FTIRSIP { get; set; }
        public string STra_KOD2 { get; set; }
        public string STra_KOD1 { get; set; }
        public string STra_HTUR { get; set; }
        public string STra_ACIK { get; set; }
        public int Stra_FiyatTar { get; set; }
        public int DEPO_KODU { get; set; }
        public double TesMFMik { get; set; }
        public int Stra_IrsKont { get; set; }
        public KalemSatirAc KalemSatirAc { get; set; }
        public string STra_CARI_KOD { get; set; }
        public double STra_NF { get; set; }
        public string STra_GC { get; set; }
        public double STra_BF { get; set; }
        public double Stra_Otv { get; set; }
        public int Stra_SubeKodu { get; set; }
        public string Ambarkabulno { get; set; }
        public int Redneden { get; set; }
        /// <summary>
        /// A list of doubles, kept separate from the single double CEVRIM declared later.
        /// </summary>
        public List<double> BrCevrim { get; set; }
        public int STra_testar { get; set; }
        public int BirimPuan { get; set; }
        public string Ekalan1 { get; set; }
        public int Olcubr { get; set; }
        public int PROMASYON_KODU { get; set; }
        public string Plasiyer_Kodu { get; set; }
        public string Stra_KosulK { get; set; }
        public int Stra_KosTar { get; set; }
        public double PuanDeger { get; set; }
        public string STOK_GRKOD { get; set; }
        public int BaglantiNo { get; set; }
        public double STra_GCMIK { get; set; }
        public double STra_MALFISK { get; set; }
        /// <summary>
        /// A list of ints with no link in code to the six STra_SatIsk fields.
        /// </summary>
        public List<int> Sat_IskTipleri { get; set; }
        public string Kilit { get; set; }
        public string STOK_FIYATKODU { get; set; }
        public double Firmadovtut { get; set; }
        public int Firmadovtip { get; set; }
        public double Firmadovmal { get; set; }
        public double Payda_1 { get; set; }
        public int SabitDepKod { get; set; }
        public int STMUHDKOD { get; set; }
        public string Ekalan { get; set; }
        public string SatisKilit { get; set; }
        public int STra_TAR { get; set; }
        public string STra_KOD { get; set; }
        public double STra_KDV { get; set; }
        public double STra_IAF { get; set; }
        public int Gir_Depo_Kodu { get; set; }
        public string STra_SIPNUM { get; set; }
        public double SONGIRBFIAT { get; set; }
        public double Yed_Bf { get; set; }
        public int Stra_FiiliTar { get; set; }
        public int Isk_Flag { get; set; }
        public string STra_SIP_TURU { get; set; }
        public int Stok_SubeKod { get; set; }
        public int OtvFlag { get; set; }
        public double CEVRIM { get; set; }
        /// <summary>
        /// Nests the KalemSeriJson type from FaturaJson.cs. SeriSayisi further down is an
        /// independent int, not computed from this list.
        /// </summary>
        public List<KalemSeriJson> KalemSeriList { get; set; }
        public int DOVIZ_TURU { get; set; }
        public int Stok_IsletmeKod { get; set; }
        /// <summary>
        /// A nested object, null when the JSON has no KalemDetay entry.
        /// </summary>
        public KalemDetay KalemDetay { get; set; }
        public int DOVTIP { get; set; }
        public int IncKeyNo2 { get; set; }
        public string SATREF_KOD { get; set; }
        public double AlisKDVOran { get; set; }
        public double KKMalF { get; set; }
        public string STra_BGTIP { get; set; }
        public string Stra_OnayTipi { get; set; }
        public string MALADI { get; set; }
        public string ReferansKodu { get; set; }
        public double Kul_Mik { get; set; }
        public double Stra_Exportmik { get; set; }
        public int Ecza_fat_tip { get; set; }
        public string SeriTakibi { get; set; }
        public double STra_GCMIK2 { get; set; }
        public double Otvtut { get; set; }
        public string Ekalanneden { get; set; }
        public string MuhasebeKodu { get; set; }
        public string S_Yedek2 { get; set; }
        public string Yapkod { get; set; }
        public int Fiat_birimi { get; set; }
        public double STra_DOVFIAT { get; set; }
        public string ProjeKodu { get; set; }
        public int STra_SIPKONT { get; set; }
        public int SipTesKont { get; set; }
        public string Irsaliyeno { get; set; }
        public int Sira { get; set; }
        public int STra_DOVTIP { get; set; }
        public int Stra_OnayNum { get; set; }
        /// <summary>
        /// The six discount fields run STra_SatIsk, STra_SatIsk2 through STra_SatIsk6; there is no
        /// STra_SatIsk1, so the unnumbered one comes first.
        /// </summary>
        public double STra_SatIsk6 { get; set; }
        public double STra_SatIsk5 { get; set; }
        public double STra_SatIsk4 { get; set; }
        public double STra_SatIsk3 { get; set; }
        public double STra_SatIsk2 { get; set; }
        public string Kull1S { get; set; }
        public double BolgFarr { get; set; }
        public string STra_FATIRSNO { get; set; }
        public double STra_SatIsk { get; set; }
        public int Koli_Inc { get; set; }
        /// <summary>
        /// KoliStok and EsnekMi are the only bools in this class and read false when absent.
        /// </summary>
        public bool KoliStok { get; set; }
        public string Satici_Kodu { get; set; }
        public int Stra_FiyatBirimi { get; set; }
        public string C_Yedek6 { get; set; }
        public int SeriSayisi { get; set; }
        public bool EsnekMi { get; set; }
        /// <summary>
        /// A list of doubles that is not tied to STra_BF, STra_NF or any other single price field
        /// in code.
        /// </summary>
        public List<double> Fiyatlar { get; set; }
    }

    /// <summary>
    /// Extra detail per line item. Amounts and rates are doubles, while codes and names are
    /// strings.
    /// </summary>
    public class KalemDetay
    {
        public string KunyeNo { get; set; }
        public double GEKAPTutar { get; set; }
        /// <summary>
        /// A string, so leading zeros in the number are kept.
        /// </summary>
        public string MalSahibiTCKNO { get; set; }
        public double GEKAPAmbTutar { get; set; }
        public string MalSahibi { get; set; }
        public double StopajOran { get; set; }
        public int SevkSubeDepo { get; set; }
        public string MusteriyeSevk { get; set; }
        public string SarjSeri { get; set; }
    }

    /// <summary>
    /// Wraps a single list, so a line with no extra text can have either a null KalemSatirAc or a
    /// null Aciklamalar.
    /// </summary>
    public class KalemSatirAc
    {
        public List<string> Aciklamalar { get; set; }
    }

    /// <summary>
    /// Two doubles, Deger and Oran, both 0 when absent.
    /// </summary>
    public class KDVDetay
    {
        public double Deger { get; set; }
        public double Oran { get; set; }
    }
}
