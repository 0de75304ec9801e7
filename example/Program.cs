/*
 * Runs the service's business classes directly against a new company database. A uniquely named
 * temp folder holds the database the engine kernel creates. The OAuthItem built from that kernel
 * and company is the session the business classes read from their TaskParams under "auth". Two
 * currency rows are written before DovizBll reads the currency table, so its list is not empty.
 * The health check, licence and help-page label calls need no session, and the folder is deleted
 * last.
 */
using System;
using System.IO;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Core.Models.OAuth;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Service.HelpPage;
using NetOpenX50;

namespace NetOpenX.Rest.Example
{
    /// <summary>
    /// Opens a stand-in company in a temporary folder and calls a few business methods the way the
    /// service's controllers do, printing their results.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The "N" format gives 32 hex digits without hyphens, so every run gets a folder of
            // its own.
            string folder = Path.Combine(Path.GetTempPath(), "netopenx-example-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Kernel kernel = new KernelClass();
            Sirket sirket = kernel.yeniSirket(Path.Combine(folder, "company.db"), "EXAMPLE");
            // BaseBll.GetConnection uses ProviderName and ConnectionString, while CheckUserAuths
            // uses NKernel and NSirket.
            OAuthItem auth = new OAuthItem { NKernel = kernel, NSirket = sirket, ProviderName = Sirket.SaglayiciAdi, ConnectionString = sirket.BaglantiCumlesi };
            sirket.Yaz("TBLDOVIZ", new ForExs { Sira = 1, ISIM = "USD" });
            sirket.Yaz("TBLDOVIZ", new ForExs { Sira = 2, ISIM = "EUR" });

            Console.WriteLine("Health check:");
            Console.Write(new HealthCheckBll().HealthCheck());

            TResult<string> licence = new PublicBll().GetLicInfo("EXAMPLE");
            Console.WriteLine("Licence info: successful={0}, code={1}, {2}", licence.IsSuccessful, licence.ErrorCode, licence.ErrorDesc);

            Console.WriteLine("Help-page label of ForExs_v2_:{0}", FrindlyNameHelper.GetFriendlyName("ForExs_v2_"));

            TaskParams task = new TaskParams();
            task.Add("auth", auth);
            // A limit of 10 holds both rows, so the page and TotalCount both come to 2.
            task.Add("query", new QueryManager { qpm = new RequestParamManager { Limit = 10 } });
            TSelectData<ForExs> currencies = new DovizBll(task).GetInternal();
            Console.WriteLine("Currencies ({0}):", currencies.TotalCount);
            foreach (ForExs currency in currencies.Data)
                Console.WriteLine("  {0} {1}", currency.Sira, currency.ISIM);

            Directory.Delete(folder, true);
        }
    }
}
