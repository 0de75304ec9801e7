/*
 * Tests FaturaBll end to end for ItemSlips: saving with series numbering, listing by type and
 * page, reading and deleting by id or by param, HTML output, number issuing, rights checks, and
 * the route through a CompanionService at a local address. Doc builds a document whose lines each
 * carry quantity 2 and currency type 0. Bll wraps any dto in a task, and Post saves and asserts
 * success so that later steps can rely on the stored number. ForgetCurrencies clears
 * CurrencyManager's static self field by reflection, so the next currency read loads the data
 * again even though that cache outlives any one Company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Dorlevel64BitService;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using static NetOpenX.Rest.Core.Helper.ErrorHelper;
using static NetOpenX.Rest.Model.Enums.JTFaturaTip;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public class FaturaTests
    {
        public class LineExtra
        {
            /// <summary>
            /// Tur holds the kind of extra row, either ACIK or ASORTI in the first fact. No holds
            /// its position, and Aciklama or AsortiKod holds its value, whichever that kind fills.
            /// </summary>
            public string Tur { get; set; }
            public int No { get; set; }
            public string Aciklama { get; set; }
            public string AsortiKod { get; set; }
        }

        private static string Code(ErrorCode code)
        {
            // TResult.ErrorCode carries codes as the enum's integer value in text, so expected
            // codes are built the same way.
            return ((int)code).ToString();
        }

        private static ItemSlips Doc(JTFaturaTip tip, string no, string customer, params string[] stocks)
        {
            // With a null number and Seri set, the save numbers the document itself, as the first
            // fact shows.
            return new ItemSlips
            {
                FaturaTip = tip,
                FatUst = new ItemSlipsHeader { FATIRS_NO = no, CariKod = customer },
                Kalems = stocks.Select(s => new ItemSlipLines { StokKodu = s, STra_GCMIK = 2, STra_DOVTIP = 0 }).ToList()
            };
        }

        private static FaturaBll Bll(Company company, object dto)
        {
            return new FaturaBll(company.Task(dto: dto));
        }

        internal static void ForgetCurrencies()
        {
            // Setting the static field to null drops the cached instance, so the next use of
            // CurrencyManager builds it again.
            typeof(CurrencyManager).GetField("self", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static TResult<ItemSlips> Post(Company company, ItemSlips doc)
        {
            TResult<ItemSlips> result = new FaturaBll(company.Task(data: doc)).PostInternal();
            // Passing the error text as the message makes a failed save show its reason.
            Assert.True(result.IsSuccessful, result.ErrorDesc);
            return result;
        }

        [Fact]
        public void SaveNumbersFromTheSeriesAndReadsTheDocumentBack()
        {
            using (Company company = new Company())
            {
                // Customer EFC is marked EFaturaCari. Its document gets the numbering form with
                // the year, while the C2 document below gets the plain ABC form.
                company.Sirket.Yaz("TBLCASABIT", new CariJson { Kod = "EFC", EFaturaCari = true });
                ItemSlips doc = Doc(ftPerakendeSatisIade, null, "EFC", "STK1", "STK2");
                doc.Seri = "ABC";
                // With FAT_ALTM2 at -1 the KDV pairs are kept as given. The plain document below
                // uses 0, and its pairs come back as zero.
                doc.FatUst.FAT_ALTM2 = -1;
                doc.FatUst.KDV1O = 18; doc.FatUst.KDV1T = 3.6; doc.FatUst.KDV2O = doc.FatUst.KDV2T = doc.FatUst.KDV3O = doc.FatUst.KDV3T = 0;
                doc.FatUst.KDV4O = doc.FatUst.KDV4T = doc.FatUst.KDV5O = doc.FatUst.KDV5T = 0;
                ItemSlipLines first = doc.Kalems[0];
                first.SeriTakibi = "E";
                first.KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "S-1" }, new ItemSlipLineSeries { Seri1 = "S-2" } };
                // Eleven line notes are given, but only the first ten are read back.
                first.SatirBaziAciks = Enumerable.Range(1, 11).Select(n => "note " + n).ToList();
                first.Asorti = new List<ItemSlipLineAssortment> { new ItemSlipLineAssortment { AsortiKod = "AS1", SetMiktar = 1 } };
                // The second line has no SeriTakibi of "E", so its serial is dropped and reads
                // back empty.
                doc.Kalems[1].KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "NOT-TRACKED" } };
                doc.Tahsilats = new List<MixedReceipts> { new MixedReceipts { KasaKodu = "K1", Tutar = 23.6 } };

                ItemSlips saved = Post(company, doc).Data;

                // The expected number is ABC, then the current year, then a nine-digit counter
                // starting at 1.
                string number = "ABC" + DateTime.Today.Year + "000000001";
                Assert.Equal(number, saved.FatUst.FATIRS_NO);
                Assert.Equal(3.6, saved.FatUst.KDV1T);
                Assert.Equal(new[] { "STK1", "STK2" }, saved.Kalems.Select(k => k.StokKodu));
                Assert.Equal(new[] { "S-1", "S-2" }, saved.Kalems[0].KalemSeri.Select(s => s.Seri1));
                Assert.Empty(saved.Kalems[1].KalemSeri);
                List<LineExtra> extras = company.Sirket.Oku<LineExtra>("TBLSTHAREK", "STra_FATIRSNO=@p0 ORDER BY Tur, No", number);
                // Extras are ordered by Tur then No: ten ACIK rows numbered 1 to 10, then the
                // single ASORTI row.
                Assert.Equal(Enumerable.Range(1, 10).Select(n => "ACIK:" + n + ":note " + n).Concat(new[] { "ASORTI:1:AS1" }), extras.Select(e => e.Tur + ":" + e.No + ":" + (e.Aciklama ?? e.AsortiKod)));
                Assert.Single(company.Sirket.Oku<MixedReceipts>("TBLHIZLITAHSILAT", "FATIRS_NO=@p0", number));

                // Others take the plain series; KDV pairs without FAT_ALTM2 -1 are not written; a held number is refused.
                ItemSlipsHeader plain = Post(company, new ItemSlips { FaturaTip = ftPerakendeSatisIade, Seri = "ABC", FatUst = new ItemSlipsHeader { CariKod = "C2", FAT_ALTM2 = 0, KDV1O = 18, KDV1T = 99 } }).Data.FatUst;
                // The plain series is ABC padded with zeros to fifteen characters, ending in
                // counter 1.
                Assert.Equal("ABC000000000001", plain.FATIRS_NO);
                Assert.Equal(new double?[] { 0, 0 }, new[] { plain.KDV1O, plain.KDV1T });
                ItemSlips again = Doc(ftPerakendeSatisIade, number, "EFC");
                // A second save under a number that is already held is refused with the insert
                // error.
                Assert.Equal(Code(ErrorCode.DorlevelInsertItemError), new FaturaBll(company.Task(data: again)).PostInternal().ErrorCode);
                // The document is read back as the type it was saved as, FaturaTip before the header's Tip.
                ItemSlips order = Doc(ftSiparis, "SIP9", "C3", "X");
                order.FatUst.Tip = ftToptanSatisIrsaliye;
                Assert.Equal("SIP9", Post(company, order).Data.FatUst.FATIRS_NO);
            }
        }

        [Fact]
        public void ListGivesThePageOfTheTypeWithItsLines()
        {
            using (Company company = new Company())
            {
                company.Sirket.Yaz("TBLDOVIZ", new ForExs { Sira = 1, ISIM = "USD" });
                ItemSlips waybill = Doc(ftToptanSatisIrsaliye, "IRS1", "C1", "A", "B");
                // Currency 1 is named USD by the TBLDOVIZ row above, and line A's currency 0 is
                // expected to read back as TL.
                waybill.Kalems[1].STra_DOVTIP = 1;
                waybill.FatUst.EIrsaliye = true;
                // The e-waybill extra info is stored with the document and returned again by the
                // listing.
                waybill.EIrsEkBilgi = new EWaybillInfo { PLAKA = "34 AB 12" };
                Post(company, waybill);
                Post(company, Doc(ftToptanSatisIrsaliye, "IRS2", "C2", "C"));
                Post(company, Doc(ftSiparis, "SIP1", "C1", "D"));

                // The process-wide currency cache is loaded afresh here.
                ForgetCurrencies();
                // The filter matches both waybills, for C1 and C2, while SIP1 is excluded because
                // it is a different type. TotalCount counts every match, but Limit 1 returns only
                // IRS1.
                RequestParamManager page = new RequestParamManager { Filter = "CariKod IN ('C1','C2')", Limit = 1 };
                TSelectData<ItemSlips> list = new FaturaBll(company.Task(ftToptanSatisIrsaliye, query: new QueryManager { qpm = page })).GetInternal();

                Assert.Equal(2, list.TotalCount);
                Assert.Equal("IRS1", list.Data.Single().FatUst.FATIRS_NO);
                Assert.Equal(new[] { "TL", "USD" }, list.Data[0].Kalems.Select(k => k.DovizAdi));
                Assert.Equal("34 AB 12", list.Data[0].EIrsEkBilgi.PLAKA);

                // Depot and warehouse types take lines by the depot filter.
                Post(company, Doc(ftDepo, "D1", "C1", "MAIN"));
                // All three depot documents share number D1 and customer C1, so only the type
                // keeps their lines apart.
                Post(company, Doc(ftLokalDepo, "D1", "C1", "LOCAL1", "LOCAL2"));
                Post(company, Doc(ftAmbarG, "D1", "C1", "WAREHOUSE"));
                // The type itself is passed as the dto, and each type is expected to list exactly
                // one document.
                Func<JTFaturaTip, IEnumerable<string>> lines = t => Bll(company, t).GetInternal().Data.Single().Kalems.Select(k => k.StokKodu);
                Assert.Equal(new[] { "D" }, lines(ftSiparis));
                Assert.Equal(new[] { "MAIN" }, lines(ftDepo));
                Assert.Equal(new[] { "LOCAL1", "LOCAL2" }, lines(ftLokalDepo));
                Assert.Equal(new[] { "WAREHOUSE" }, lines(ftAmbarG));
            }
        }

        [Fact]
        public void ListsOfANewCompanyAreEmptyPages()
        {
            using (Company company = new Company())
            {
                // Each list comes from a different business class, so dynamic lets one loop read
                // IsSuccessful, TotalCount and Data from each of them.
                foreach (dynamic list in new object[]
                {
                    new DovizBll(company.Task()).GetInternal(), new FaturaBll(company.Task(ftToptanSatisIrsaliye)).GetInternal(),
                    new CekSenetAnaBll(company.Task(JTCekSenType.CekAnaBordrosu)).GetInternal(), new DisTicaretMasrafDekontuBll(company.Task(JTDisTicTip.Alis)).GetInternal(),
                    new SerbestUSKBll(company.Task()).GetInternal()
                })
                {
                    Assert.True(list.IsSuccessful, list.ErrorDesc);
                    Assert.Equal(0, list.TotalCount);
                    Assert.Empty(list.Data);
                }
            }
        }

        [Fact]
        public void ReadByIdOrParamAndDeleteThenReadFails()
        {
            using (Company company = new Company())
            {
                Post(company, Doc(ftToptanAlisIrsaliye, "AI1", "C1", "X", "Y"));
                Post(company, Doc(ftToptanAlisIrsaliye, "AI2", "C1", "Z"));
                ItemSlipsParam param = new ItemSlipsParam { DocumentType = ftToptanAlisIrsaliye, DocumentNumber = "AI2", CustomerCode = "C1" };

                // The id is the type name, the document number and the customer joined by
                // semicolons.
                Func<FaturaBll> byId = () => new FaturaBll(company.Task(id: "ftToptanAlisIrsaliye;AI1;C1"));

                Assert.Equal(new[] { "X", "Y" }, byId().GetInternalById().Data.Kalems.Select(k => k.StokKodu));
                Assert.Equal("Z", Bll(company, param).GetInternalById().Data.Kalems.Single().StokKodu);

                Assert.True(byId().DeleteInternal().IsSuccessful);
                Assert.True(Bll(company, param).DeleteInternal().IsSuccessful);
                TResult<ItemSlips> gone = byId().GetInternalById();
                // Reading a deleted document is a GeneralException naming the number, while
                // deleting it a second time is the delete error.
                Assert.Equal(Code(ErrorCode.GeneralException), gone.ErrorCode);
                Assert.Contains("AI1", gone.ErrorDesc);
                Assert.Equal(Code(ErrorCode.DorlevelDeleteItemError), Bll(company, param).DeleteInternal().ErrorCode);
            }
        }

        [Fact]
        public void DocumentsOfTwoTypesWithOneNumberStayApart()
        {
            using (Company company = new Company())
            {
                // W1 for C1 is saved as ftAmbarG with a serial and then as ftAmbarC. Deleting the
                // ftAmbarC document must leave the ftAmbarG line and its serial in place.
                ItemSlips entry = Doc(ftAmbarG, "W1", "C1", "IN");
                entry.Kalems[0].SeriTakibi = "E";
                entry.Kalems[0].KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "S-1" } };
                Post(company, entry);

                Assert.Equal(new[] { "OUT" }, Post(company, Doc(ftAmbarC, "W1", "C1", "OUT")).Data.Kalems.Select(k => k.StokKodu));
                Assert.True(new FaturaBll(company.Task(id: "ftAmbarC;W1;C1")).DeleteInternal().IsSuccessful);
                ItemSlipLines kept = new FaturaBll(company.Task(id: "ftAmbarG;W1;C1")).GetInternalById().Data.Kalems.Single();
                Assert.Equal("IN S-1", kept.StokKodu + " " + kept.KalemSeri.Single().Seri1);
            }
        }

        [Fact]
        public void HtmlShowsTheReadDocument()
        {
            using (Company company = new Company())
            {
                // The angle brackets in the stock code check that the HTML output escapes them.
                Post(company, Doc(ftToptanSatisIrsaliye, "H1", "C1", "STK<1>", "STK2"));
                ItemSlipsCodeParam param = new ItemSlipsCodeParam { DocumentType = ftToptanSatisIrsaliye, DocumentNumber = "H1", CustomerCode = "C1", Code = "DESIGN1" };

                string html = Bll(company, param).GetHtmlItemSlips().Data;

                // The design Code becomes the page title and the document number becomes the
                // heading.
                Assert.Contains("<title>DESIGN1</title>", html);
                Assert.Contains("<h1>H1</h1>", html);
                Assert.Contains("STK&lt;1&gt;", html);
                param.DocumentNumber = "H2";
                // A number that is not held gives ErrorCode.Unknown rather than an empty page.
                Assert.Equal(Code(ErrorCode.Unknown), Bll(company, param).GetHtmlItemSlips().ErrorCode);
            }
        }

        [Fact]
        public void NumbersFollowTheDocumentsHeld()
        {
            using (Company company = new Company())
            {
                // Seeds held numbers: SP with counter 41, and EAB with the current year and
                // counter 7.
                Post(company, Doc(ftSiparis, "SP0000000000041", "C1", "A"));
                Post(company, Doc(ftSiparis, "EAB" + DateTime.Today.Year + "000000007", "C1", "A"));
                Func<string, ItemSlipsCodeParam> code = c => new ItemSlipsCodeParam { DocumentType = ftSiparis, Code = c };

                // NewNumber continues the highest held counter for the prefix, padded to fifteen
                // characters. NewEItemSlipsNumber does the same with the year after the prefix,
                // and a prefix with no documents starts at 1.
                Assert.Equal("SP0000000000042", Bll(company, code("SP")).NewNumber().Data);
                Assert.Equal("EAB" + DateTime.Today.Year + "000000008", Bll(company, code("EAB")).NewEItemSlipsNumber().Data);
                Assert.Equal("XY0000000000001", Bll(company, code("XY")).NewNumber().Data);
                // IncrementNumber adds one to the trailing digits and keeps their width, so A0099
                // becomes A0100.
                Assert.Equal("A0100", Bll(company, code("A0099")).IncrementNumber().Data);
            }
        }

        [Fact]
        public void RightsAreCheckedPerTypeAndUpdatesAreRefused()
        {
            using (Company company = new Company())
            {
                Tuple<int, int, TNXHakTipi> right = Tuple.Create(40, 3, TNXHakTipi.hkOku);
                // Adding this right to the Kernel's shared refused list, under its lock, makes
                // every ftAmbarG read path fail. It is removed before the asserts, so a failing
                // assert cannot leave it refused for other facts.
                lock (Kernel.StandInReddedilenHaklar) Kernel.StandInReddedilenHaklar.Add(right);
                string refused = Bll(company, ftAmbarG).GetInternal().ErrorDesc;
                string refusedById = new FaturaBll(company.Task(id: "ftAmbarG;D1;C1")).GetInternalById().ErrorDesc;
                string refusedHtml = Bll(company, new ItemSlipsCodeParam { DocumentType = ftAmbarG, DocumentNumber = "D1", CustomerCode = "C1" }).GetHtmlItemSlips().ErrorDesc;
                lock (Kernel.StandInReddedilenHaklar) Kernel.StandInReddedilenHaklar.Remove(right);
                Assert.Contains("yetkisi yok", refused);
                Assert.Contains("yetkisi yok", refusedById);
                Assert.Contains("yetkisi yok", refusedHtml);
                // PutInternal is refused with the update error, and PatchInternal does not succeed
                // even with no dto.
                Assert.Equal(Code(ErrorCode.DorlevelUpdateItemError), new FaturaBll(company.Task(data: Doc(ftSiparis, "1", "C1"))).PutInternal().ErrorCode);
                Assert.False(new FaturaBll(company.Task()).PatchInternal().IsSuccessful);
            }
        }

        [Fact]
        public void CompanionServicePathSavesReadsNumbersAndDeletes()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener stops
            // at once so the service can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            CompanionService service = new CompanionService();
            // The service starts before the Company and is stopped in the finally block, so the
            // port is released even when an assert fails.
            service.Start(address);
            using (Company company = new Company())
            {
                try
                {
                    // This address, together with Use64BitService on each dto, sends the calls
                    // through the service.
                    company.Auth.Dorlevel64BitServiceAddress = address;
                    ItemSlips doc = Doc(ftToptanSatisIrsaliye, null, "C1", "A", "B");
                    doc.Use64BitService = true;
                    doc.Seri = "WB";
                    doc.FatUst.Acik1 = "header note";
                    doc.FatUst.KDV1O = 18;
                    doc.Kalems[0].KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "S-1", SonKulTar = new DateTime(2030, 1, 31) } };
                    doc.Kalems[0].SatirBaziAciks = new List<string> { "line note" };
                    doc.Tahsilats = new List<MixedReceipts> { new MixedReceipts { KasaKodu = "K1", Tutar = 40 } };

                    ItemSlips saved = Post(company, doc).Data;
                    ItemSlipsParam param = new ItemSlipsParam { DocumentType = ftToptanSatisIrsaliye, DocumentNumber = "WB0000000000001", CustomerCode = "C1", Use64BitService = true };
                    // Both the save result and a fresh read must carry every field that was sent,
                    // which checks the round trip through the service both ways.
                    foreach (ItemSlips d in new[] { saved, Bll(company, param).GetInternalById().Data })
                    {
                        Assert.Equal(ftToptanSatisIrsaliye, d.FaturaTip);
                        Assert.Equal("WB0000000000001", d.FatUst.FATIRS_NO);
                        Assert.Equal("header note", d.FatUst.Acik1);
                        Assert.Equal(18, d.FatUst.KDV1O);
                        Assert.Equal(new[] { "A", "B" }, d.Kalems.Select(k => k.StokKodu));
                        Assert.Equal(new DateTime(2030, 1, 31), d.Kalems[0].KalemSeri.Single().SonKulTar);
                        Assert.Equal("line note", d.Kalems[0].SatirBaziAciks.Single());
                        Assert.Equal(40, d.Tahsilats.Single().Tutar);
                    }
                    ItemSlipsCodeParam code = new ItemSlipsCodeParam { DocumentType = ftToptanSatisIrsaliye, Code = "WB", Use64BitService = true };
                    // Through the service both number calls use the plain WB series without a
                    // year. The second call follows the first, giving 2 and then 3 after the saved
                    // 1.
                    Assert.Equal("WB0000000000002", Bll(company, code).NewNumber().Data);
                    Assert.Equal("WB0000000000003", Bll(company, code).NewEItemSlipsNumber().Data);

                    Assert.True(Bll(company, param).DeleteInternal().IsSuccessful);
                    TResult<ItemSlips> gone = Bll(company, param).GetInternalById();
                    Assert.Equal(Code(ErrorCode.GeneralException), gone.ErrorCode);
                    // Through the service, a missing document is reported as GeneralException with
                    // a "NotFound: " prefix.
                    Assert.StartsWith("NotFound: ", gone.ErrorDesc);

                    // A quote in a value reaches the service as sent.
                    ItemSlips quoted = Doc(ftToptanSatisIrsaliye, "Q1", "O'NEIL", "A");
                    quoted.Use64BitService = true;
                    Assert.Equal("O'NEIL", Post(company, quoted).Data.FatUst.CariKod);
                }
                finally
                {
                    service.Stop();
                }
            }
        }
    }
}
