/*
 * Drives the e-document, flexible configuration and dynamic warehouse business classes against a
 * fresh Company per fact. Each fact checks both the result returned and what was written through
 * company.Sirket. The e-document facts save one document with EBelgeBll, then view, send, query,
 * update, cancel and answer it. To see what was asked of the engine, they read the single request
 * row recorded in EBelge.IstekTablosu. The configuration facts seed stock rows, add, define,
 * delete and read configurations through EsnekYapilandirmaBll, and flatten the results with
 * Listing. The warehouse facts post a waybill with FaturaBll before each dynamic depot slip,
 * because the slip refers to the waybill by number and customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public class EDocumentConfigurationWarehouseTests
    {
        /// <summary>
        /// The code expected when the engine throws. It is the numeric value of
        /// ErrorCode.DorlevelException as text, which is the form TResult.ErrorCode takes.
        /// </summary>
        private static readonly string EngineError = ((int)ErrorHelper.ErrorCode.DorlevelException).ToString();

        /// <summary>
        /// Saves one document, EFT001 for customer C1. Later facts depend on this exact number and
        /// customer.
        /// </summary>
        private static TResult<EDocument> SaveInvoice(Company company)
        {
            EDocument data = new EDocument { Tip = TEBelgeTip.ebtEFatura, BelgeNo = "EFT001", CariKod = "C1", BelgeTipi = TEBelgeBelgeTip.ebbFatura };
            return new EBelgeBll(company.Task(data: data)).PostInternal();
        }

        private static string Request(Company company)
        {
            // Flattens each recorded request to Tip, Islem and Ayrinti separated by spaces. Single
            // fails the fact unless exactly one request was recorded.
            return company.Sirket.Oku<EBelgeIstek>(EBelge.IstekTablosu, "").Select(r => r.Tip + " " + r.Islem + " " + r.Ayrinti).Single();
        }

        [Fact]
        public void EDocumentSaveKeepsTheDocument()
        {
            using (Company company = new Company())
            {
                TResult<EDocument> result = SaveInvoice(company);

                Assert.Equal("EFT001 ebtEFatura", result.Data.BelgeNo + " " + result.Data.Tip);
                // Reads the document back from EBelge.Tablo to show it was actually stored, not
                // only echoed in the result.
                Assert.Equal("C1", company.Sirket.Oku<EBelge>(EBelge.Tablo, "").Single().CariKod);
            }
        }

        [Fact]
        public void EDocumentViewReturnsTheKeptDocumentAndFailsForAnUnknownOne()
        {
            using (Company company = new Company())
            {
                SaveInvoice(company);
                EDocumentShowParam show = new EDocumentShowParam { EDocumentType = TEBelgeTip.ebtEFatura, GIBDocumentNumber = "EFT001" };

                // ShowEDocument returns the document as Base64, and the decoded text is expected
                // to contain the number and the customer.
                TResult<string> result = new EBelgeBll(company.Task(dto: show)).ShowEDocument();
                show.GIBDocumentNumber = "EFT999";
                // An unknown number does not give an empty success. It gives an error result
                // carrying the engine error code.
                TResult<string> unknown = new EBelgeBll(company.Task(dto: show)).ShowEDocument();

                Assert.Contains("EFT001 C1", Encoding.UTF8.GetString(Convert.FromBase64String(result.Data)));
                Assert.Equal(EngineError, unknown.ErrorCode);
            }
        }

        [Fact]
        public void EDocumentSendCarriesTheExportFlagAndTellsWhetherTheDocumentIsKept()
        {
            using (Company company = new Company())
            {
                SaveInvoice(company);
                EDocumentSendParam send = new EDocumentSendParam { EDocumentType = TEBelgeTip.ebtEFatura, IsExport = true, DocumentNumber = "EFT001", CustomerCode = "C1", DocumentType = TEBelgeBelgeTip.ebbFatura };

                // Data tells whether a matching kept document was found, and IsExport is expected
                // to set Ihracat on the stored row.
                TResult<bool> result = new EBelgeBll(company.Task(dto: send)).SendEDocument();
                send.CustomerCode = "C2";
                // With the customer changed to C2 no document matches. The call still succeeds,
                // but Data is false.
                TResult<bool> unknown = new EBelgeBll(company.Task(dto: send)).SendEDocument();

                Assert.True(result.Data);
                Assert.True(company.Sirket.Oku<EBelge>(EBelge.Tablo, "").Single().Ihracat);
                Assert.True(unknown.IsSuccessful);
                Assert.False(unknown.Data);
            }
        }

        [Fact]
        public void EDocumentQueryRunsWithAnEmptyAnswer()
        {
            using (Company company = new Company())
            {
                // StartDate is never set, so the recorded request carries the default DateTime
                // date next to the end date.
                EDocumentCheckParam check = new EDocumentCheckParam { EDocumentType = TEBelgeTip.ebtEArsiv, EndDate = new DateTime(2024, 1, 31), AllBranches = true };

                Assert.Equal("", new EBelgeBll(company.Task(dto: check)).CheckEDocument().Data);
                // The expected text also holds ebkGelen, which the dto never sets, so that value
                // comes from the call itself.
                Assert.Equal("ebtEArsiv Sorgula 0001-01-01 2024-01-31 ebkGelen True", Request(company));
            }
        }

        [Fact]
        public void EInvoiceCustomersUpdateIsAskedOfTheEInvoiceObject()
        {
            using (Company company = new Company())
            {
                // No dto is needed. The request is recorded under ebtEFatura with an empty
                // Ayrinti, which is why the expected text ends in a space.
                Assert.True(new EBelgeBll(company.Task()).EDocCurrentUpdate().Data);
                Assert.Equal("ebtEFatura CariGuncelle ", Request(company));
            }
        }

        [Fact]
        public void EArchiveCancellationIsBuiltForTheDocumentNumber()
        {
            using (Company company = new Company())
            {
                // The cancellation request records the document number as its Ayrinti.
                Assert.True(new EBelgeBll(company.Task(dto: new EArchiveCancelInvoiceParam { DocumentNumber = "EAR001" })).EArchiveCancellationInvoice().Data);
                Assert.Equal("ebtEArsiv IptalFaturasi EAR001", Request(company));
            }
        }

        [Fact]
        public void LineResponsesAreAllGivenToTheEngine()
        {
            using (Company company = new Company())
            {
                EDocumentItemResponseParam dto = new EDocumentItemResponseParam { GIBDocumentNumber = "GLN001", ItemResponses = new List<EDocumentItemResponseLine> {
                    new EDocumentItemResponseLine { Sira = 1, YanitTip = TEBelgeYanitTip.ebyKabul }, new EDocumentItemResponseLine { Sira = 2, YanitTip = TEBelgeYanitTip.ebyRet, Aciklama = "eksik" } } };

                // The answer is the document number and a colon, then each line as its Sira and
                // YanitTip with Aciklama added when given. Lines are separated by a comma and
                // follow the order of the list.
                Assert.Equal("GLN001: 1 ebyKabul, 2 ebyRet eksik", new EBelgeBll(company.Task(dto: dto)).EDocumentItemResponse().Data);
            }
        }

        [Fact]
        public void DocumentIsAcceptedOrRejected()
        {
            using (Company company = new Company())
            {
                EDocumentResponseParam dto = new EDocumentResponseParam { GIBDocumentNumber = "GLN002", ResponseType = TEBelgeYanitTip.ebyRet };

                // A whole-document answer is rendered as the number followed by the response type.
                Assert.Equal("GLN002: ebyRet", new EBelgeBll(company.Task(dto: dto)).EDocumentResponse().Data);
            }
        }

        /// <summary>
        /// Returns a Company that is not disposed, seeded with one EsnekYapilandirma.StokTablosu
        /// row per code. The caller owns it and disposes it through using.
        /// </summary>
        private static Company Stocks(params string[] codes)
        {
            Company company = new Company();
            foreach (string code in codes)
                company.Sirket.Yaz(EsnekYapilandirma.StokTablosu, new EsnekYapStok { StokKodu = code });
            return company;
        }

        /// <summary>
        /// Each configuration has two properties: RENK set to the given value and BEDEN fixed at
        /// 42. Configurations built here therefore differ only in RENK.
        /// </summary>
        private static List<FlexibleConfigurationProperty> Values(string color)
        {
            return new List<FlexibleConfigurationProperty> { new FlexibleConfigurationProperty { OzKod = "RENK", OzDeger = color }, new FlexibleConfigurationProperty { OzKod = "BEDEN", OzDeger = "42" } };
        }

        /// <summary>
        /// Each params list becomes one configuration. AdvancedFilter and ItemCodeList decide which
        /// stocks receive them.
        /// </summary>
        private static TResult<FlexibleConfiguration> Add(Company company, string filter, List<string> items, params List<FlexibleConfigurationProperty>[] configurations)
        {
            FlexibleConfigurationAddParam dto = new FlexibleConfigurationAddParam { AdvancedFilter = filter, ItemCodeList = items, ConfigurationList = configurations.ToList() };
            return new EsnekYapilandirmaBll(company.Task(dto: dto)).AddFlexibleConfigurations();
        }

        private static string Listing(FlexibleConfiguration configuration)
        {
            // Renders a result as stock:code=properties. Stocks are separated by " | ",
            // configurations by commas, properties by "+", and each property is shown as
            // OzKod/OzDeger. A stock with no configuration ends at its colon.
            return string.Join(" | ", configuration.FlexibleConfigItemList.Select(i => i.StokKodu + ":" + string.Join(",", i.FlexibleConfigCodeList.Select(c =>
                c.YapKod + "=" + string.Join("+", c.FlexibleConfigurationPropertyList.Select(p => p.OzKod + "/" + p.OzDeger))))));
        }

        [Fact]
        public void ConfigurationsAreAddedToTheSelectedStocks()
        {
            using (Company company = Stocks("A1", "A2", "B1"))
            {
                // The filter matches A1 and A2 and the list names only A2. Only A2 appears in the
                // result, so a stock must satisfy both. Its two configurations get YapKod 1 and 2
                // in the order they were passed.
                FlexibleConfiguration result = Add(company, "StokKodu LIKE 'A%'", new List<string> { "A2" }, Values("KIRMIZI"), Values("MAVI")).Data;

                Assert.Equal("A2:1=RENK/KIRMIZI+BEDEN/42,2=RENK/MAVI+BEDEN/42", Listing(result));
            }
        }

        [Fact]
        public void PropertiesAreDefinedForTheSelectedStocks()
        {
            using (Company company = Stocks("A1", "A2"))
            {
                FlexibleConfigurationDefinePropertiesParam dto = new FlexibleConfigurationDefinePropertiesParam { ItemCodeList = new List<string> { "A1" }, PropertyList = Values("SARI") };

                Assert.True(new EsnekYapilandirmaBll(company.Task(dto: dto)).DefineFlexibleConfigurationProperties().Data);
                // Properties are stored per stock in the order given. A2 is not in the list and
                // gets none.
                Assert.Equal(new[] { "A1 RENK SARI", "A1 BEDEN 42" }, company.Sirket.Oku<EsnekYapOzellik>(EsnekYapilandirma.OzellikTablosu, "").Select(o => o.StokKodu + " " + o.OzKod + " " + o.OzDeger));
            }
        }

        [Fact]
        public void AConfigurationIsDeletedFromEveryStockThatHasIt()
        {
            using (Company company = Stocks("A1", "A2"))
            {
                // A null filter with an empty item list gives both configurations to both stocks,
                // so each stock holds codes 1 and 2.
                Add(company, null, new List<string>(), Values("KIRMIZI"), Values("MAVI"));

                // The dto is the configuration code itself as a string. Deleting 1 leaves one row
                // with code 2 for each stock.
                Assert.True(new EsnekYapilandirmaBll(company.Task(dto: "1")).DeleteFlexibleConfiguration().Data);
                Assert.Equal(new[] { "2", "2" }, company.Sirket.Oku<EsnekYapKod>(EsnekYapilandirma.YapKodTablosu, "").Select(k => k.YapKod));
            }
        }

        [Fact]
        public void ConfigurationsAreReadNarrowedByFilterAndItemCodes()
        {
            using (Company company = Stocks("A1", "A2", "B1"))
            {
                // Only A1 and B1 receive the configuration, so A2 has none.
                Add(company, null, new List<string> { "A1", "B1" }, Values("KIRMIZI"));
                // The filter keeps rows with no configuration (YapKod IS NULL) or stock A1, and
                // the item list drops B1. A2 therefore appears with an empty configuration list.
                FlexibleConfigurationGetParam dto = new FlexibleConfigurationGetParam { AdvancedFilter = "YapKod IS NULL OR StokKodu = 'A1'", ItemCodeList = new List<string> { "A1", "A2" } };

                Assert.Equal("A1:1=RENK/KIRMIZI+BEDEN/42 | A2:", Listing(new EsnekYapilandirmaBll(company.Task(dto: dto)).GetFlexibleConfigurations().Data));
            }
        }

        /// <summary>
        /// Posts waybill IRS001 for C1 with one S1 line per quantity, then posts a dynamic depot
        /// slip with the same number, customer and type and one line whose cells come from the
        /// params. The assert stops the fact early if the waybill is refused.
        /// </summary>
        private static TResult<DynamicWarehsSlips> PostSlip(Company company, double[] lines, TDepoHareketTip? movement, params DynWarehsSlipCellLines[] cells)
        {
            ItemSlips waybill = new ItemSlips
            {
                FaturaTip = JTFaturaTip.ftToptanSatisIrsaliye, FatUst = new ItemSlipsHeader { FATIRS_NO = "IRS001", CariKod = "C1" },
                Kalems = lines.Select(quantity => new ItemSlipLines { StokKodu = "S1", STra_GCMIK = quantity }).ToList()
            };
            Assert.True(new FaturaBll(company.Task(data: waybill)).PostInternal().IsSuccessful);
            DynamicWarehsSlips data = new DynamicWarehsSlips
            {
                HareketTipi = movement, BelgeTipi = TDepoBelgeTip.dbtIrsaliye, BelgeNo = "IRS001", CariKod = "C1",
                Harekets = new List<DynWarehsSlipLines> { new DynWarehsSlipLines { HucreHareketKalems = cells.ToList() } }
            };
            return new DinamikDepoBll(company.Task(data: data)).PostInternal();
        }

        private static DynWarehsSlipCellLines Cell(string code, double net, params ItemSlipLineSeries[] serials)
        {
            // Every cell is for stock S1. It offers up to net of quantity on the given cell code
            // and carries any serial rows passed.
            return new DynWarehsSlipCellLines { StokKodu = "S1", HucreKodu = code, NetMiktar = net, SeriList = serials.ToList() };
        }

        private static string Placed(DynWarehsSlipLines line)
        {
            // Shows the line's quantity, a colon, then each cell's code and placed quantity, with
            // a leading space on each entry.
            return line.Miktar + ":" + string.Join(",", line.HucreHareketKalems.Select(c => " " + c.HucreKodu + " " + c.Miktar));
        }

        [Fact]
        public void DynamicWarehouseSlipPlacesTheLineOnTheRequestCells()
        {
            using (Company company = new Company())
            {
                // A line quantity of 10 meets H1 offering 6 and H2 offering 8. H1 is filled first
                // with 6, and H2 takes only the remaining 4 rather than its full 8.
                TResult<DynamicWarehsSlips> result = PostSlip(company, new[] { 10.0 }, TDepoHareketTip.dhtGiris,
                    Cell("H1", 6, new ItemSlipLineSeries { Seri1 = "SR1", Miktar = 6 }), Cell("H2", 8));

                Assert.Equal("10: H1 6, H2 4", Placed(result.Data.Harekets.Single()));
                // The serial given on H1 is written to DinamikDepo.SeriTablosu together with its
                // cell code.
                Assert.Equal("H1 SR1", company.Sirket.Oku<HucreHareketSeri>(DinamikDepo.SeriTablosu, "").Select(s => s.HucreKodu + " " + s.Seri1).Single());
            }
        }

        [Fact]
        public void ACellUsedUpByOneLineIsNotUsedByTheNextLineOfTheSameStock()
        {
            using (Company company = new Company())
            {
                // Lines of 10 and 5 share H1 (6) and H2 (8). The first line takes H1 6 and H2 4,
                // which leaves 4 on H2, so the second line gets only H2 4 although its quantity is
                // 5.
                DynamicWarehsSlips result = PostSlip(company, new[] { 10.0, 5.0 }, TDepoHareketTip.dhtCikis, Cell("H1", 6), Cell("H2", 8)).Data;

                Assert.Equal(new[] { "10: H1 6, H2 4", "5: H2 4" }, result.Harekets.Select(Placed));
            }
        }

        [Fact]
        public void ASlipWithoutAMovementTypeIsAnErrorResult()
        {
            using (Company company = new Company())
            {
                // A null HareketTipi comes back as an error result with the engine error code
                // rather than as a thrown exception.
                Assert.Equal(EngineError, PostSlip(company, new[] { 1.0 }, null, Cell("H1", 1)).ErrorCode);
            }
        }
    }
}
