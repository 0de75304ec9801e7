using System;
using System.IO;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.OAuth;
using NetOpenX50;
using Xunit;

// The service keeps process-wide state (ErrorHelper's list, CurrencyManager's cache) that the
// tests read and reset, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetOpenX.Rest.Tests
{
    /// <summary>
    /// A stand-in company on a new SQLite file in a temporary folder, with the session and the
    /// TaskParams a controller would build for it.
    /// </summary>
    public sealed class Company : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "netopenx-test-" + Guid.NewGuid().ToString("N"));

        public Company()
        {
            Directory.CreateDirectory(folder);
            Kernel kernel = new KernelClass();
            Sirket sirket = kernel.yeniSirket(Path.Combine(folder, "company.db"), "TEST");
            Auth = new OAuthItem
            {
                NKernel = kernel,
                NSirket = sirket,
                NetSessionInfo = "{}",
                ProviderName = Sirket.SaglayiciAdi,
                ConnectionString = sirket.BaglantiCumlesi
            };
        }

        public OAuthItem Auth { get; private set; }

        public Sirket Sirket
        {
            get { return Auth.NSirket; }
        }

        public TaskParams Task(object dto = null, object data = null, string id = null, QueryManager query = null)
        {
            TaskParams task = new TaskParams();
            task.Add("auth", Auth);
            task.Add("dto", dto);
            task.Add("data", data);
            task.Add("id", id);
            task.Add("query", query ?? new QueryManager());
            return task;
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
