/*
 * Checks service-level helpers that belong to no single document: help page labels, the health
 * check, the licence refusal, currency names and listing, and client JSON output. Only the
 * currency tests need a Company, and they fill its TBLDOVIZ table first. The health check test
 * works on ErrorHelper.ErrorList, which outlives any single test, so it compares counts against
 * the value it starts with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NetOpenX.Rest.Client.Model.NetOpenX;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Service.HelpPage;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public class ServiceBasicsTests
    {
        [Fact]
        public void HelpPageLabelNamesTheEngineObjectOfAListedGroupOnly()
        {
            // Only the listed group "ExRates_v2_" gets a label. An unlisted group gets an empty
            // string.
            Assert.Equal(" (Kur)", FrindlyNameHelper.GetFriendlyName("ExRates_v2_"));
            Assert.Equal("", FrindlyNameHelper.GetFriendlyName("ExRates_v3_"));
        }

        [Fact]
        public void HealthCheckReportsTheKernelUntilASeriousErrorIsCaught()
        {
            // A healthy check gives exactly two non-empty lines: kernel creation with its version,
            // then an error count of zero.
            string[] lines = new HealthCheckBll().HealthCheck().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("NetOpenX Kernel oluşturuldu. Versiyon: ", lines[0]);
            Assert.EndsWith("Hata sayısı: 0", lines[1]);

            // Errors recorded from several threads, while the check reads them, are all kept.
            int recorded = ErrorHelper.ErrorList.Count;
            // Constructing a TResult with a code and an exception records one error. Twenty
            // thousand are built in parallel while the loop below keeps reading the list through
            // HealthCheck, and the count must still rise by exactly 20000.
            Task writers = Task.Run(() => Parallel.For(0, 20000, i => new TResult<string>(ErrorHelper.ErrorCode.GeneralException, new Exception("unrelated failure"))));
            while (!writers.IsCompleted)
                new HealthCheckBll().HealthCheck();
            writers.Wait();
            Assert.Equal(recorded + 20000, ErrorHelper.ErrorList.Count);

            new TResult<string>(ErrorHelper.ErrorCode.GeneralException, new Exception("unrelated failure"));
            new TResult<string>(ErrorHelper.ErrorCode.GeneralException, new Exception("engine call failed", new Exception("not enough memory for the call")));

            // Only the nested error whose inner message reports low memory counts as serious. So
            // the message reports one error despite thousands of unrelated ones, names the memory
            // error, and leaves the unrelated text out.
            Exception error = Assert.Throws<Exception>(() => new HealthCheckBll().HealthCheck());
            Assert.StartsWith("1 adet genel hata", error.Message);
            Assert.Contains("\"Not enough memory\" hatası", error.Message);
            Assert.DoesNotContain("unrelated", error.Message);
        }

        [Fact]
        public void LicenceInfoIsRefusedAsAnErrorResult()
        {
            TResult<string> result = new PublicBll().GetLicInfo("KEY");

            Assert.False(result.IsSuccessful);
            // The licence refusal is an error result with the NETOPENCOMERROR code, not a thrown
            // exception.
            Assert.Equal(((int)ErrorHelper.ErrorCode.NETOPENCOMERROR).ToString(), result.ErrorCode);
            Assert.Contains("Lisans doğrulanamadı", result.ErrorDesc);
        }

        [Fact]
        public void CurrencyNamesComeFromTheCurrencyTable()
        {
            using (Company company = new Company())
            {
                for (int i = 1; i <= 3; i++)
                    company.Sirket.Yaz("TBLDOVIZ", new ForExs { Sira = i, ISIM = "DOV" + i });
                QueryManager query = new QueryManager { qpm = new RequestParamManager { Limit = 1 } };

                FaturaTests.ForgetCurrencies();
                CurrencyManager.Self.Init(company.Task(query: query));

                // Init reads all three currencies even though the query allows only one, and it
                // leaves the caller's Limit unchanged.
                Assert.Equal(1, query.qpm.Limit);
                Assert.Equal("DOV3", CurrencyManager.Self.GetName(3));
                // Code 0 is always TL. An unknown code or null gives an empty string.
                Assert.Equal("TL", CurrencyManager.Self.GetName(0));
                Assert.Equal("", CurrencyManager.Self.GetName(9));
                Assert.Equal("", CurrencyManager.Self.GetName(null));
            }
        }

        [Fact]
        public void CurrencyListIsAFilteredPageWithTheTotalCount()
        {
            using (Company company = new Company())
            {
                for (int i = 1; i <= 5; i++)
                    company.Sirket.Yaz("TBLDOVIZ", new ForExs { Sira = i, ISIM = "DOV" + i });
                // The filter keeps DOV2 to DOV5, four rows. Offset 1 skips DOV2, and Limit 2
                // returns DOV3 and DOV4.
                QueryManager query = new QueryManager { qpm = new RequestParamManager { Filter = "Sira > 1", Limit = 2, Offset = 1 } };

                TSelectData<ForExs> result = new DovizBll(company.Task(query: query)).GetInternal();

                Assert.True(result.IsSuccessful, result.ErrorDesc);
                // TotalCount is the filtered count before paging, not the page size.
                Assert.Equal(4, result.TotalCount);
                Assert.Equal(new[] { "DOV3", "DOV4" }, result.Data.Select(x => x.ISIM));
            }
        }

        [Fact]
        public void ClientItemJsonLeavesOutOnlyTheIgnoredNulls()
        {
            JObject json = JObject.Parse(new Items { StokEkBilgi = new ItemsSuppInfo() }.Serialize());

            // Only these two properties, in this order, appear for an otherwise empty item. Every
            // other null property is left out.
            Assert.Equal(new[] { "StokTemelBilgi", "StokEkBilgi" }, json.Properties().Select(p => p.Name));
            Assert.Equal("STK", JObject.Parse(new Items { Name = "STK" }.Serialize())["Name"]);
        }
    }
}
