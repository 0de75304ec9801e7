// STAND-IN for the 64-bit companion service ("Dorlevel64BitService") that
// NetOpenX.Rest.Core.Helper.My64BitServiceHelper posts to. The real service runs the ERP engine's
// invoice work out of process and cannot be had here. This one answers every path the helper calls
// with the TBase64BitExecutionResponse shape, keeps what it is sent in memory and computes nothing.
// Run: mono Dorlevel64BitService.exe http://127.0.0.1:<port>/   (tests: new CompanionService().Start(...))
//
// Documents are kept as FaturaJson {"GnlFat":{Ust,Kalem,YedekKalem,Fatuek,Tahsilats,FtIrSip},"FaturaInfo":{...}}
// under (FtIrSip, Ust.Cari.Kod, Ust.FatIrs_No). A document saved without a number gets the next free
// number of its series (the GnlFat's or its Ust's "Seri"): series + zero-padded counter, 15 chars.
// Statement headers are kept under their "Seri" and "No" values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorlevel64BitService
{
    /// <summary>The reply of every path (the helper's TBase64BitExecutionResponse).</summary>
    public class ExecutionResponse
    {
        public bool IsSuccess { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorCode { get; set; }
        public string DataJson { get; set; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono Dorlevel64BitService.exe http://127.0.0.1:<port>/");
                return 2;
            }
            var service = new CompanionService();
            try { service.Start(args[0]); }
            catch (Exception ex) { Console.Error.WriteLine(ex.Message); return 2; }
            Console.WriteLine("Dorlevel64BitService stand-in listening on " + args[0] + " (Ctrl+C stops it)");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            service.Stop();
            return 0;
        }
    }

    public class CompanionService
    {
        readonly object sync = new object();
        readonly Dictionary<string, JObject> documents = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> statements = new Dictionary<string, JObject>();
        readonly Dictionary<string, int> counters = new Dictionary<string, int>();
        HttpListener listener;

        /// <summary>Listens on prefix, which must be an http://127.0.0.1:port/ address.</summary>
        public void Start(string prefix)
        {
            Uri uri;
            if (!Uri.TryCreate(prefix, UriKind.Absolute, out uri) || uri.Scheme != "http" || uri.Host != "127.0.0.1")
                throw new ArgumentException("The stand-in listens on http://127.0.0.1:<port>/ only, not " + prefix);
            if (!prefix.EndsWith("/")) prefix += "/";
            var l = new HttpListener();
            l.Prefixes.Add(prefix);
            l.Start();
            listener = l;
            new Thread(Listen) { IsBackground = true }.Start(l);
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l != null) l.Close();
        }

        void Listen(object state)
        {
            var l = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try { context = l.GetContext(); }
                catch (Exception) { return; } // closed by Stop
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            ExecutionResponse response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                path = path.Substring(path.LastIndexOf('/') + 1);
                lock (sync) response = Dispatch(path, body);
            }
            catch (Exception ex)
            {
                response = Fail(ex is JsonException || ex is ArgumentException || ex is FormatException ? "BadRequest" : "Exception", ex.Message);
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(response));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { } // the caller went away
        }

        ExecutionResponse Dispatch(string path, string body)
        {
            switch (path)
            {
                case "HealthCheck": return Ok("");
                case "SaveItemSlips": return SaveDocument(Parse(body), true);
                case "CalculateItemSlips": return SaveDocument(Parse(body), false);
                case "GetItemSlips": return ReadDocument(Parse(body), false);
                case "DeleteItemSlips": return ReadDocument(Parse(body), true);
                case "IrsToFat": return ConvertDocument(Parse(body), "GnlFatJsonFatura", "GnlFatJsonIrsaliye");
                case "SiparisToIrsFat": return ConvertDocument(Parse(body), "GnlFatJsonIrsFat", "GnlFatJsonSiparis");
                case "NewItemSlipsNumber":
                case "NewEItemSlipsNumber": return NewNumber(Parse(body));
                case "SaveStatementsHeader": return SaveStatement(Parse(body), false);
                case "UpdateStatementsHeader": return SaveStatement(Parse(body), true);
                case "DeleteStatementsHeader": return DeleteStatement(Parse(body));
                default: return Fail("UnknownPath", "The stand-in has no path '" + path + "'");
            }
        }

        ExecutionResponse SaveDocument(JObject body, bool keep)
        {
            JObject sent = Inner(body, "GnlFatJson");
            JObject gnlFat = Normalize(sent);
            if (keep && No(gnlFat) == "")
                gnlFat["Ust"]["FatIrs_No"] = NextNumber((int)gnlFat["FtIrSip"], Series(sent));
            JObject faturaJson = Wrap(gnlFat, body);
            if (keep) documents[Key(gnlFat)] = faturaJson;
            return Ok(faturaJson.ToString(Formatting.None));
        }

        ExecutionResponse ReadDocument(JObject body, bool delete)
        {
            JObject gnlFat = Normalize(Inner(body, "GnlFatJson"));
            JObject held;
            if (!documents.TryGetValue(Key(gnlFat), out held))
                return Fail("NotFound", "No document held: " + Describe(gnlFat));
            if (delete) documents.Remove(Key(gnlFat));
            return Ok(held.ToString(Formatting.None));
        }

        /// <summary>Builds the target from the held source: the source's header with the target's
        /// fields over it, the source's lines unless the target sends its own; keeps it.</summary>
        ExecutionResponse ConvertDocument(JObject body, string targetName, string sourceName)
        {
            JObject source = Normalize(Inner(body, sourceName));
            JObject held;
            if (!documents.TryGetValue(Key(source), out held))
                return Fail("NotFound", "No source document held: " + Describe(source));
            JObject heldFat = (JObject)held["GnlFat"];
            JObject sent = Inner(body, targetName);
            JObject target = Normalize(sent);
            var ust = (JObject)heldFat["Ust"].DeepClone();
            foreach (JProperty p in ((JObject)target["Ust"]).Properties())
                if (p.Name != "Cari" && p.Name != "FatIrs_No") ust[p.Name] = p.Value.DeepClone();
            if (Kod(target) != "") ust["Cari"]["Kod"] = Kod(target);
            ust["FatIrs_No"] = No(target) != "" ? No(target) : NextNumber((int)target["FtIrSip"], Series(sent));
            target["Ust"] = ust;
            foreach (string list in new[] { "Kalem", "YedekKalem" })
                if (((JArray)target[list]).Count == 0) target[list] = heldFat[list].DeepClone();
            if (!((JObject)target["Fatuek"]).HasValues) target["Fatuek"] = heldFat["Fatuek"].DeepClone();
            JObject faturaJson = Wrap(target, body);
            documents[Key(target)] = faturaJson;
            return Ok(faturaJson.ToString(Formatting.None));
        }

        ExecutionResponse NewNumber(JObject body)
        {
            JObject gnlFat = Inner(body, "GnlFatJson");
            string series = (string)Inner(body, "ItemSlipsCodeParamJson")["Code"] ?? "";
            return Ok(NextNumber(FtIrSip(gnlFat), series));
        }

        ExecutionResponse SaveStatement(JObject header, bool update)
        {
            string key = StatementKey(header);
            JObject held;
            if (!update)
                statements[key] = header;
            else if (statements.TryGetValue(key, out held))
                held.Merge(header);
            else
                return Fail("NotFound", "No statement header held: " + key);
            return Ok(statements[key].ToString(Formatting.None));
        }

        ExecutionResponse DeleteStatement(JObject header)
        {
            string key = StatementKey(header);
            if (!statements.Remove(key)) return Fail("NotFound", "No statement header held: " + key);
            return Ok("");
        }

        /// <summary>Next number of the series not held by any document of this type.</summary>
        string NextNumber(int ftIrSip, string series)
        {
            string counterKey = ftIrSip + "|" + series;
            int n;
            counters.TryGetValue(counterKey, out n);
            string number;
            do
            {
                n++;
                number = series + n.ToString().PadLeft(Math.Max(15 - series.Length, 1), '0');
            }
            while (documents.Values.Any(d => (int)d["GnlFat"]["FtIrSip"] == ftIrSip && No((JObject)d["GnlFat"]) == number));
            counters[counterKey] = n;
            return number;
        }

        /// <summary>The document in GnlFat shape, every part present; Ust.Cari.Kod and
        /// Ust.FatIrs_No fall back to the top-level CariKod and FatirsNo.</summary>
        static JObject Normalize(JObject sent)
        {
            sent = (JObject)sent.DeepClone();
            var ust = sent["Ust"] as JObject ?? new JObject();
            var cari = ust["Cari"] as JObject ?? new JObject();
            if (cari["Kod"] == null || cari["Kod"].Type == JTokenType.Null) cari["Kod"] = (string)sent["CariKod"] ?? "";
            ust["Cari"] = cari;
            if (ust["FatIrs_No"] == null || ust["FatIrs_No"].Type == JTokenType.Null) ust["FatIrs_No"] = (string)sent["FatirsNo"] ?? "";
            return new JObject(
                new JProperty("Ust", ust),
                new JProperty("Kalem", sent["Kalem"] as JArray ?? new JArray()),
                new JProperty("YedekKalem", sent["YedekKalem"] as JArray ?? new JArray()),
                new JProperty("Fatuek", sent["Fatuek"] as JObject ?? new JObject()),
                new JProperty("Tahsilats", sent["Tahsilats"] as JArray ?? new JArray()),
                new JProperty("FtIrSip", FtIrSip(sent)));
        }

        /// <summary>FaturaJson of a document; FaturaInfo from the FaturaJson sent (its FaturaInfo
        /// part, or the whole of it when it is the flags alone).</summary>
        static JObject Wrap(JObject gnlFat, JObject body)
        {
            JObject sent = Inner(body, "FaturaJson");
            var info = sent["FaturaInfo"] as JObject ?? sent;
            info.Remove("GnlFat");
            return new JObject(new JProperty("GnlFat", gnlFat), new JProperty("FaturaInfo", info));
        }

        static int FtIrSip(JObject gnlFat)
        {
            JToken t = gnlFat["FtIrSip"];
            if (t == null || t.Type == JTokenType.Null || (string)t == "")
                throw new ArgumentException("The document has no FtIrSip");
            return (int)t;
        }

        static string Kod(JObject gnlFat) { return (string)gnlFat["Ust"]["Cari"]["Kod"] ?? ""; }
        static string No(JObject gnlFat) { return (string)gnlFat["Ust"]["FatIrs_No"] ?? ""; }
        static string Key(JObject gnlFat) { return gnlFat["FtIrSip"] + "\u0001" + Kod(gnlFat) + "\u0001" + No(gnlFat); }
        static string Describe(JObject gnlFat) { return "FtIrSip " + gnlFat["FtIrSip"] + ", customer '" + Kod(gnlFat) + "', number '" + No(gnlFat) + "'"; }

        static string Series(JObject sent)
        {
            return (string)sent["Seri"] ?? (string)sent.SelectToken("Ust.Seri") ?? "";
        }

        static string StatementKey(JObject header)
        {
            string seri = (string)header["Seri"] ?? "", no = (string)header["No"] ?? "";
            if (seri == "" && no == "") throw new ArgumentException("A statement header needs its Seri or No");
            return seri + "/" + no;
        }

        /// <summary>A body part: the helper sends JSON inside escaped JSON strings; a part sent
        /// as a plain object is taken as it is.</summary>
        static JObject Inner(JObject body, string name)
        {
            JToken t = body[name];
            if (t is JObject) return (JObject)t;
            return t == null || t.Type != JTokenType.String ? new JObject() : Parse((string)t);
        }

        static JObject Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return new JObject();
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        static ExecutionResponse Ok(string dataJson) { return new ExecutionResponse { IsSuccess = true, DataJson = dataJson }; }
        static ExecutionResponse Fail(string code, string text) { return new ExecutionResponse { IsSuccess = false, ErrorCode = code, ErrorDescription = text }; }
    }
}
