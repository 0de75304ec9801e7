/*
 * Checks the receipt business logic against a fresh in-memory Company per test. Every test builds
 * receipts with the helpers below, runs them through SerbestUSKBll with a task made by
 * company.Task, then checks the result or reads the stored receipt back. Receipt also writes the
 * recipe rows, so every receipt built here expands into HAM1 and HAM2 lines for MAMUL. Receipt
 * numbers are the series followed by a zero-padded counter, fifteen characters in all: series "L"
 * gives "L00000000000001" and series "USK" gives "USK000000000001".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public class SerbestUSKTests
    {
        /// <summary>
        /// Each given number becomes one series row with Miktar 1. No numbers gives an empty list,
        /// never null.
        /// </summary>
        private static List<ItemSlipLineSeries> Serials(params string[] numbers)
        {
            return numbers.Select(n => new ItemSlipLineSeries { Seri1 = n, Miktar = 1 }).ToList();
        }

        /// <summary>
        /// Every argument is optional. A line with no stock code and no key is matched by the logic
        /// under test, not by this helper. KalemSeri is always a list, even when no serials are
        /// given.
        /// </summary>
        private static FinishedGoodsReceiptWChangesLines Line(string stock = null, double? quantity = null, int? key = null, params string[] serials)
        {
            return new FinishedGoodsReceiptWChangesLines { StokKodu = stock, Miktar = quantity, IncKeyNo = key, KalemSeri = Serials(serials) };
        }

        // Two units of MAMUL, whose recipe takes 3 HAM1 and 1 HAM2 a unit.
        private static FinishedGoodsReceiptWChanges Receipt(Company company, string series, params FinishedGoodsReceiptWChangesLines[] lines)
        {
            // Receipt runs once for every receipt a test builds, so these rows are written again
            // on each call. The list test calls it three times and still expects exactly one HAM1
            // and one HAM2 line per receipt.
            company.Sirket.Yaz("TBLSERBESTUSKRECETE", new SerbestUSKRecete { MamulKodu = "MAMUL", HamKodu = "HAM1", Miktar = 3 }, "MamulKodu", "HamKodu");
            company.Sirket.Yaz("TBLSERBESTUSKRECETE", new SerbestUSKRecete { MamulKodu = "MAMUL", HamKodu = "HAM2", Miktar = 1 }, "MamulKodu", "HamKodu");
            // With UretSon_Miktar 2, the recipe gives HAM1 3 × 2 = 6 and HAM2 1 × 2 = 2, unless a
            // request line overrides the quantity.
            return new FinishedGoodsReceiptWChanges
            {
                FisSeri = series, UretSon_Mamul = "MAMUL", UretSon_Miktar = 2, UretSon_Depo = 1,
                Seri = Serials("M1", "M2"), MamulFireSeri = Serials("MF1"), Kalem = lines.ToList(),
                ShrinkageDetailList = new List<ShrinkageDetail> { new ShrinkageDetail { FireKodu = "F1", Miktar = 0.5 } }
            };
        }

        /// <summary>
        /// Both new and edited receipts go through here. The edit test passes a receipt that was
        /// read back, number included.
        /// </summary>
        private static TResult<FinishedGoodsReceiptWChanges> Save(Company company, FinishedGoodsReceiptWChanges receipt)
        {
            return new SerbestUSKBll(company.Task(data: receipt)).Save();
        }

        /// <summary>
        /// Success is not checked here, so callers use it only for receipts they expect to exist.
        /// </summary>
        private static FinishedGoodsReceiptWChanges Read(Company company, string number)
        {
            return new SerbestUSKBll(company.Task(id: number)).GetInternalById().Data;
        }

        [Fact]
        public void ListIsAPageWithTheCountAndFullExpansionReadsWholeReceipts()
        {
            using (Company company = new Company())
            {
                for (int i = 0; i < 3; i++)
                    Assert.True(Save(company, Receipt(company, "L")).IsSuccessful);
                // Of three receipts, Offset 1 skips the first and Limit 2 returns the second and
                // third.
                QueryManager query = new QueryManager { qpm = new RequestParamManager { Limit = 2, Offset = 1 } };

                TSelectData<FinishedGoodsReceiptWChanges> page = new SerbestUSKBll(company.Task(query: query)).GetInternal();
                // The same query object is changed, so the second call differs from the first only
                // in expansion level.
                query.qpm.IsExpandLevelFull = true;
                TSelectData<FinishedGoodsReceiptWChanges> full = new SerbestUSKBll(company.Task(query: query)).GetInternal();

                Assert.True(page.IsSuccessful, page.ErrorDesc);
                Assert.Equal(3, page.TotalCount);
                Assert.Equal(new[] { "L00000000000002", "L00000000000003" }, page.Data.Select(r => r.UretSon_FisNo));
                // Without full expansion the list carries headers only, so Kalem is not loaded.
                Assert.Null(page.Data[0].Kalem);
                Assert.Equal(new[] { "L00000000000002", "L00000000000003" }, full.Data.Select(r => r.UretSon_FisNo));
                Assert.All(full.Data, r => Assert.Equal(new[] { "HAM1", "HAM2" }, r.Kalem.Select(k => k.StokKodu)));
            }
        }

        [Fact]
        public void NewReceiptIsNumberedFromItsSeriesAndMergesTheRequestIntoTheProducedLines()
        {
            using (Company company = new Company())
            {
                // This line has no stock code, so it is matched by position to the first recipe
                // line, HAM1. Its quantity 7 replaces the recipe's 6, and it brings its own serial
                // and shrinkage row.
                FinishedGoodsReceiptWChangesLines first = Line(quantity: 7, serials: "S1");
                first.ShrinkageDetailList = new List<ShrinkageDetail> { new ShrinkageDetail { FireKodu = "F2", Miktar = 1 } };

                // Line() merges into HAM2 and keeps the recipe quantity. YAN is not in the recipe,
                // so it is appended as a third line.
                TResult<FinishedGoodsReceiptWChanges> saved = Save(company, Receipt(company, "USK", first, Line(), Line("YAN", 1, null, "S2")));
                FinishedGoodsReceiptWChanges read = Read(company, "USK000000000001");

                Assert.True(saved.IsSuccessful, saved.ErrorDesc);
                Assert.Equal("USK000000000001", saved.Data.UretSon_FisNo);
                Assert.Equal(new[] { "M1", "M2" }, read.Seri.Select(s => s.Seri1));
                Assert.Equal("F1", read.ShrinkageDetailList.Single().FireKodu);
                Assert.Equal("MF1", read.MamulFireSeri.Single().Seri1);
                Assert.Equal(new[] { "HAM1", "HAM2", "YAN" }, read.Kalem.Select(k => k.StokKodu));
                // 7 comes from the request, 2 is the HAM2 recipe quantity 1 × 2, and 1 is the YAN
                // request.
                Assert.Equal(new double?[] { 7, 2, 1 }, read.Kalem.Select(k => k.Miktar));
                Assert.Equal("S1", read.Kalem[0].KalemSeri.Single().Seri1);
                Assert.Equal(1, read.Kalem[0].ShrinkageDetailList.Single().Miktar);
                Assert.Empty(read.Kalem[1].KalemSeri);
                Assert.Equal("S2", read.Kalem[2].KalemSeri.Single().Seri1);
            }
        }

        [Fact]
        public void EditMatchesLinesByKeyReplacesTheirSerialsAndDropsOnlyUnmatchedInputLines()
        {
            using (Company company = new Company())
            {
                // The stored lines are HAM1 (7, S1), HAM2 (2), YAN (1, S2) and EK (1), at indexes
                // 0 to 3.
                Save(company, Receipt(company, "E", Line(quantity: 7, serials: "S1"), Line(), Line("YAN", 1, null, "S2"), Line("EK", 1)));
                FinishedGoodsReceiptWChanges stored = Read(company, "E00000000000001");
                List<FinishedGoodsReceiptWChangesLines> lines = stored.Kalem;
                // HAM1 (an output line) and EK (an input line) are left out of the request.
                stored.Kalem = new List<FinishedGoodsReceiptWChangesLines> { Line(null, 5, lines[1].IncKeyNo), Line(null, null, lines[2].IncKeyNo, "S9"), Line("NEW", 4) };

                TResult<FinishedGoodsReceiptWChanges> saved = Save(company, stored);

                Assert.True(saved.IsSuccessful, saved.ErrorDesc);
                FinishedGoodsReceiptWChanges read = saved.Data;
                // HAM1 is kept although it was left out of the request, because it is an output
                // line. EK is dropped. The keyed lines keep their place and NEW is appended.
                Assert.Equal(new[] { "HAM1", "HAM2", "YAN", "NEW" }, read.Kalem.Select(k => k.StokKodu));
                // HAM1 keeps 7, the keyed HAM2 line takes 5, YAN keeps its quantity because the
                // request gave null, and NEW has 4.
                Assert.Equal(new double?[] { 7, 5, 1, 4 }, read.Kalem.Select(k => k.Miktar));
                // Unchanged keys show the matched lines were updated in place rather than written
                // anew.
                Assert.Equal(lines.Take(3).Select(k => k.IncKeyNo), read.Kalem.Take(3).Select(k => k.IncKeyNo));
                Assert.Equal("S1", read.Kalem[0].KalemSeri.Single().Seri1);
                // The request's S9 replaces YAN's stored S2 instead of being added to it.
                Assert.Equal("S9", read.Kalem[2].KalemSeri.Single().Seri1);
            }
        }

        [Fact]
        public void SaveTheEngineRefusesIsAnErrorWithItsCodeAndMessage()
        {
            using (Company company = new Company())
            {
                FinishedGoodsReceiptWChanges receipt = Receipt(company, "R");
                // With no product code the engine refuses the receipt.
                receipt.UretSon_Mamul = null;

                TResult<FinishedGoodsReceiptWChanges> result = Save(company, receipt);

                Assert.False(result.IsSuccessful);
                // The engine's refusal comes back as DataReadError, with the engine's own numbered
                // message as ErrorDesc.
                Assert.Equal(((int)ErrorHelper.ErrorCode.DataReadError).ToString(), result.ErrorCode);
                Assert.Equal("1 Fiş numarası ve mamul kodu boş olamaz.", result.ErrorDesc);
            }
        }

        [Fact]
        public void ReceiptFromAWorkOrderIsATemplateWithoutKeysUsersDatesAndSpareFields()
        {
            using (Company company = new Company())
            {
                // The work order asks for 4 of MAMUL in depot 2.
                company.Sirket.Yaz("TBLSERBESTUSKISEMRI", new SerbestUSKIsEmri { IsEmriNo = "IE1", StokKodu = "MAMUL", Miktar = 4, DepoKodu = 2 });

                // The work order number travels as the task's dto.
                TResult<FinishedGoodsReceiptWChanges> result = new SerbestUSKBll(company.Task(dto: "IE1")).GetFromProductionOrder();
                TResult<FinishedGoodsReceiptWChanges> missing = new SerbestUSKBll(company.Task(dto: "IE9")).GetFromProductionOrder();

                Assert.True(result.IsSuccessful, result.ErrorDesc);
                FinishedGoodsReceiptWChanges template = result.Data;
                Assert.Equal("IE1", template.UretSon_SipNo);
                Assert.Equal("MAMUL", template.UretSon_Mamul);
                Assert.Equal(4, template.UretSon_Miktar);
                // Key, record date and alternative-recipe flag stay null, so the template can be
                // saved as a new receipt. The spare text field comes back as an empty string, not
                // null.
                Assert.Null(template.IncKeyNo);
                Assert.Null(template.KayitTarihi);
                Assert.Null(template.AltRecKullan);
                Assert.Equal("", template.C_Yedek1);
                Assert.False(missing.IsSuccessful);
            }
        }

        [Fact]
        public void ProduceSavesWhenPostingIsAllowedAndOtherwiseReturnsTheUnsavedReceipt()
        {
            using (Company company = new Company())
            {
                // Quantity 9 overrides HAM1's recipe quantity of 6.
                FinishedGoodsReceiptWChanges posted = Receipt(company, "P", Line(quantity: 9));
                FinishedGoodsReceiptWChanges preview = Receipt(company, "V");
                // Turning posting off makes ReceiptProduce build the receipt without storing it.
                preview.KayitlaraGecilsin = false;

                TResult<FinishedGoodsReceiptWChanges> saved = new SerbestUSKBll(company.Task(data: posted)).ReceiptProduce();
                TResult<FinishedGoodsReceiptWChanges> shown = new SerbestUSKBll(company.Task(data: preview)).ReceiptProduce();

                Assert.True(saved.IsSuccessful, saved.ErrorDesc);
                Assert.Equal(new double?[] { 9, 2 }, Read(company, "P00000000000001").Kalem.Select(k => k.Miktar));
                Assert.True(shown.IsSuccessful, shown.ErrorDesc);
                Assert.Equal("V00000000000001", shown.Data.UretSon_FisNo);
                Assert.Equal(new[] { "HAM1", "HAM2" }, shown.Data.Kalem.Select(k => k.StokKodu));
                Assert.Equal(new[] { "M1", "M2" }, shown.Data.Seri.Select(s => s.Seri1));
                // Receipt set the product shrinkage serial MF1, but the preview does not return
                // it.
                Assert.Null(shown.Data.MamulFireSeri);
                Assert.False(new SerbestUSKBll(company.Task(id: "V00000000000001")).GetInternalById().IsSuccessful);
            }
        }

        [Fact]
        public void DeleteRemovesTheReceiptWithItsLinesAndFailsForAMissingOne()
        {
            using (Company company = new Company())
            {
                Save(company, Receipt(company, "D", Line(quantity: 1, serials: "S1")));

                TResult<string> deleted = new SerbestUSKBll(company.Task(id: "D00000000000001")).DeleteInternal();
                TResult<string> again = new SerbestUSKBll(company.Task(id: "D00000000000001")).DeleteInternal();

                Assert.True(deleted.IsSuccessful, deleted.ErrorDesc);
                // Whole tables are checked, which is enough here because this Company holds only
                // the one receipt.
                Assert.Empty(company.Sirket.Oku<SerbestUSKKalem>("TBLSERBESTUSKKALEM", ""));
                Assert.Empty(company.Sirket.Oku<SerbestUSKSeri>("TBLSERBESTUSKSERI", ""));
                Assert.False(again.IsSuccessful);
                // Deleting a receipt that no longer exists fails with the same DataReadError code
                // as a failed read.
                Assert.Equal(((int)ErrorHelper.ErrorCode.DataReadError).ToString(), again.ErrorCode);
            }
        }

        [Fact]
        public void AlternativeRecipeNumberIsReportedOnlyWhenItsUseIsSwitchedOn()
        {
            using (Company company = new Company())
            {
                FinishedGoodsReceiptWChanges off = Receipt(company, "A");
                off.AltRecNo = 5;
                FinishedGoodsReceiptWChanges on = Receipt(company, "B");
                on.AltRecNo = 5;
                on.AltRecKullan = true;

                // AltRecNo is dropped unless AltRecKullan is true, even though both receipts set
                // it to 5.
                Assert.Null(Save(company, off).Data.AltRecNo);
                Assert.Equal(5, Save(company, on).Data.AltRecNo);
            }
        }

        [Fact]
        public void ListNeedsTheReadRight()
        {
            using (Company company = new Company())
            {
                Tuple<int, int, TNXHakTipi> right = Tuple.Create(16, 15, TNXHakTipi.Okuma);
                // Adding the tuple to Kernel.StandInReddedilenHaklar refuses that read right. The
                // list is static and shared across tests, so the finally block must remove the
                // tuple even when an assertion fails.
                Kernel.StandInReddedilenHaklar.Add(right);
                try
                {
                    TSelectData<FinishedGoodsReceiptWChanges> result = new SerbestUSKBll(company.Task()).GetInternal();

                    Assert.False(result.IsSuccessful);
                    Assert.Contains("yetkisi yok", result.ErrorDesc);
                }
                finally
                {
                    Kernel.StandInReddedilenHaklar.Remove(right);
                }
            }
        }
    }
}
