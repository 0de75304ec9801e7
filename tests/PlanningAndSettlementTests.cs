/*
 * Drives the MRP, recipe-to-work-order and manual settlement business classes against a Company
 * created for each test and disposed after it. Each test seeds tables with Sirket.Yaz, builds the
 * business object from company.Task carrying a parameter DTO, and checks the returned Data or the
 * rows read back with Oku. The balancing tests follow one order of calls. Prepare lists the open
 * rows matching the parameters, Save applies and returns the rows the caller selected, and
 * BalanceAll applies every row still open. The settlement tests share one set of account
 * movements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Dorlevel;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    public sealed class PlanningAndSettlementTests : IDisposable
    {
        /// <summary>
        /// One fixed date for every seeded date and parameter, so date comparisons are exact.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 1);
        private readonly Company company = new Company();

        public void Dispose()
        {
            company.Dispose();
        }

        /// <summary>
        /// Results carry error codes as the decimal string of the enum value, so expected codes are
        /// formatted the same way.
        /// </summary>
        private static string Code(ErrorHelper.ErrorCode code) =>
            ((int)code).ToString();

        [Fact]
        public void ProductMaterialCostRunIsRecordedWithItsParameters()
        {
            var dto = new GenerateProductMaterialCostsParam { ItemCode = "MAM", Code3 = "K3", EndDate = Day, PhaseCount = 2 };
            // The run is recorded as one row holding the DTO's values. They are compared as one
            // object array so a mismatch shows all four at once.
            Assert.True(new MrpBll(company.Task(dto: dto)).GenerateProductMaterialCosts().Data);

            UrunMalzemeMaliyet run = company.Sirket.Oku<UrunMalzemeMaliyet>("TBLURUNMALZEMEMALIYET", "").Single();
            Assert.Equal(new object[] { "MAM", "K3", Day, 2 }, new object[] { run.StokKodu, run.Kod3, run.BitTarih, run.SafhaAdedi });
        }

        private static TalepDengelemeSonuc Talep(string no, int kont, string stock, bool balanced = false, string vendor = "S1") =>
            new TalepDengelemeSonuc { SiparisNo = no, SipKont = kont, SaticiKodu = vendor, StokKodu = stock, TeslimTarihi = Day, Dengelendi = balanced };

        /// <summary>
        /// Compares lists regardless of order as sorted SiparisNo/SipKont pairs. Duplicates are
        /// kept, so two rows that differ only in vendor both show.
        /// </summary>
        private static string[] Keys(IEnumerable<RequisitionBalancingResult> list) =>
            list.Select(x => x.SiparisNo + "/" + x.SipKont).OrderBy(x => x).ToArray();

        [Fact]
        public void RequisitionBalancingSavesRowsSelectedOnAllKeysThenBalancesTheRest()
        {
            // Six rows: T1/1 twice with vendors S1 and S2, T1/2 and T2/1 on HAM, T3/1 on YAR, and
            // T4/1 already balanced.
            foreach (TalepDengelemeSonuc row in new[] { Talep("T1", 1, "HAM"), Talep("T1", 2, "HAM"), Talep("T2", 1, "HAM"), Talep("T3", 1, "YAR"), Talep("T4", 1, "HAM", true), Talep("T1", 1, "HAM", vendor: "S2") })
                company.Sirket.Yaz("TBLTALEPDENGELEME", row);
            var prm = new RequisitionBalancingPrm { StokKodu = "HAM" };

            List<RequisitionBalancingResult> list = new MrpBll(company.Task(dto: prm)).PrepareRequisitionBalancing().Data;
            // Prepare returns only unbalanced rows of the requested stock. T3 has another stock
            // and T4 is balanced, which leaves four rows.
            Assert.Equal(new[] { "T1/1", "T1/1", "T1/2", "T2/1" }, Keys(list));

            // Selected on all five keys: T1/1 of vendor S2 stays open.
            list.ForEach(x => x.Secim = x.SiparisNo == "T1" && x.SaticiKodu == "S1");
            // T1/2 stays selected but gets vendor S9, so it no longer matches its stored row on
            // every key and is not saved.
            list.Single(x => x.SipKont == 2).SaticiKodu = "S9";
            var save = new SaveRequisitionBalancingParam { RequisitionBalancingParam = prm, RequisitionBalancingResultList = list };
            // Save returns only the rows it balanced.
            Assert.Equal(new[] { "T1/1" }, Keys(new MrpBll(company.Task(dto: save)).SaveRequisitionBalancing().Data));

            // BalanceAll then takes every HAM row still open, including T1/2, whose save was
            // skipped, and T1/1 of S2.
            Assert.Equal(new[] { "T1/1", "T1/2", "T2/1" }, Keys(new MrpBll(company.Task(dto: prm)).BalanceAllRequisitions().Data));
            // An empty parameter does not filter by stock, so the only row still open anywhere is
            // T3/1.
            Assert.Equal(new[] { "T3/1" }, Keys(new MrpBll(company.Task(dto: new RequisitionBalancingPrm())).PrepareRequisitionBalancing().Data));
        }

        [Fact]
        public void RequirementPlanAndMrpRunAreRecordedWithTheirParameters()
        {
            var plan = new JMrpGereksinimPlanOlusturPrm { StokKodu = "MAM", BasTarih = Day };
            Assert.True(new MrpBll(company.Task(dto: plan)).GenerateRequirementPlan().Data);
            // The plan's parameters are stored as a row that can be found by StokKodu.
            Assert.Equal(Day, company.Sirket.Oku<MrpGereksinimPlanOlusturPrm>("TBLMRPGEREKSINIMPLAN", "StokKodu=@p0", "MAM").Single().BasTarih);

            var mrp = new JMrp { BitTarih = Day, SirketListesi = new List<string> { "F1", "F2" } };
            Assert.True(new MrpBll(company.Task(dto: mrp)).MaterialRequirementsPlanning().Data);
            MrpCalisma run = company.Sirket.Oku<MrpCalisma>("TBLMRPCALISMA", "").Single();
            // The company list is stored as one comma-joined string, "F1,F2".
            Assert.Equal(new object[] { "F1,F2", Day }, new object[] { run.Sirketler, run.BitTarih });
        }

        [Fact]
        public void ProductionOrderBalancingSavesTheSelectedThenTheRest()
        {
            // IE1, IE2 and IE3 are due 4, 8 and 12 days after Day; a second IE2 row is added, due
            // on day 9.
            for (int i = 1; i <= 3; i++)
                company.Sirket.Yaz("TBLISEMRIDENGELEME", new IsEmriDengelemeSonuc { SiparisNo = "IE" + i, TeslimTarihi = Day.AddDays(4 * i) });
            company.Sirket.Yaz("TBLISEMRIDENGELEME", new IsEmriDengelemeSonuc { SiparisNo = "IE2", TeslimTarihi = Day.AddDays(9) });
            var prm = new ProductionOrderBalancingPrm { BitTarih = Day.AddDays(10) };

            List<ProductionOrderBalancingResult> list = new MrpBll(company.Task(dto: prm)).PrepareProductionOrderBalancing().Data;
            // The end date of Day+10 excludes IE3, due on day 12, and keeps both IE2 rows.
            Assert.Equal(new[] { "IE1", "IE2", "IE2" }, list.Select(x => x.SiparisNo).OrderBy(x => x));

            // IE2's other delivery date stays open.
            list.Single(x => x.TeslimTarihi == Day.AddDays(8)).Secim = true;
            var save = new SaveProductionOrderBalancingParam { ProductionOrderBalancingParam = prm, ProductionOrderBalancingResultList = list };
            // Only the row picked by its date, IE2 on day 8, is saved. BalanceAll then takes IE1
            // and the IE2 row due on day 9.
            Assert.Equal(new[] { "IE2" }, new MrpBll(company.Task(dto: save)).SaveProductionOrderBalancing().Data.Select(x => x.SiparisNo));
            Assert.Equal(new[] { "IE1", "IE2" }, new MrpBll(company.Task(dto: prm)).BalanceAllProductionOrders().Data.Select(x => x.SiparisNo).OrderBy(x => x));
        }

        [Fact]
        public void OrderBalancingSavesTheSelectedThenTheRest()
        {
            foreach (string no in new[] { "S1", "S2", "S3" })
                company.Sirket.Yaz("TBLSIPARISDENGELEME", new SiparisDengelemeSonuc { SiparisNo = no, StokKodu = no == "S3" ? "YAR" : "MAM", Miktar = 5 });
            var prm = new OrderBalancingPrm { StokKodu = "MAM" };

            List<OrderBalancingResult> list = new MrpBll(company.Task(dto: prm)).PrepareOrderBalancing().Data;
            // Filtered to stock MAM, which drops S3. Miktar comes through unchanged.
            Assert.Equal(new[] { "S1", "S2" }, list.Select(x => x.SiparisNo).OrderBy(x => x));
            Assert.Equal(5, list[0].Miktar);

            list.Single(x => x.SiparisNo == "S1").Secim = true;
            var save = new SaveOrderBalancingParam { OrderBalancingParam = prm, OrderBalancingResultList = list };
            Assert.Equal(new[] { "S1" }, new MrpBll(company.Task(dto: save)).SaveOrderBalancing().Data.Select(x => x.SiparisNo));
            // S1 was saved as the selection, so only S2 is left for BalanceAll.
            Assert.Equal(new[] { "S2" }, new MrpBll(company.Task(dto: prm)).BalanceAllOrders().Data.Select(x => x.SiparisNo));
        }

        /// <summary>
        /// Seeds work order IE1 for product MAM and four recipe lines, the fourth belonging to
        /// product BASKA, and returns the parameter naming IE1.
        /// </summary>
        private ProductionOrderFromBOMParam Recipe()
        {
            company.Sirket.Yaz("TBLISEMRI", new IsEmri { IsEmriNo = "IE1", StokKodu = "MAM" });
            for (int id = 1; id <= 4; id++)
                company.Sirket.Yaz("TBLRECETE", new RecetedenIsemriSecim { Id = id, StokKodu = "YAR" + id, YapKod = "Y" + id, MamulKodu = id == 4 ? "BASKA" : "MAM" });
            return new ProductionOrderFromBOMParam { ProductionOrderNumber = "IE1" };
        }

        [Fact]
        public void RecipeSelectionListsTheRecipeLinesOfTheWorkOrdersProduct()
        {
            var result = new RecetedenIsemriBll(company.Task(dto: Recipe())).PrepareProductionOrderItemList();
            // Lines are chosen through the work order's product, so the BASKA line is left out.
            Assert.Equal(new[] { "YAR1/Y1", "YAR2/Y2", "YAR3/Y3" }, result.Data.Select(x => x.StokKodu + "/" + x.YapKod).OrderBy(x => x));
        }

        [Fact]
        public void OnlyItemsSelectedOnAllFiveKeysBecomeWorkOrders()
        {
            var dto = Recipe();
            dto.ProductionOrderItemList = new RecetedenIsemriBll(company.Task(dto: dto)).PrepareProductionOrderItemList().Data;
            dto.ProductionOrderItemList.ForEach(x => x.Secim = x.Id != 3);
            dto.ProductionOrderItemList.Single(x => x.Id == 2).MamulYapKod = "DIGER";

            var result = new RecetedenIsemriBll(company.Task(dto: dto)).GenerateProductionOrderItems();

            Assert.Empty(result.Data);
            IsEmri order = company.Sirket.Oku<IsEmri>("TBLISEMRI", "UstIsEmriNo=@p0", "IE1").Single();
            Assert.Equal(new[] { "YAR1", "Y1" }, new[] { order.StokKodu, order.YapKod });
        }

        // Account C1: debits 1 (100) and 2 (50, currency 1); credits 3 (80), 4 (30, project P1), 5 (closed).
        private void Movements()
        {
            // Row 6 belongs to C2 and must never appear for C1. Rows are written with Sira as
            // their key.
            foreach (var (sira, ba, open) in new[] { (1, "B", 100), (2, "B", 50), (3, "A", 80), (4, "A", 30), (5, "A", 0), (6, "B", 10) })
                company.Sirket.Yaz("TBLCARIHAREKET", new OzelHesKapatHareket { Sira = sira, CariKod = sira == 6 ? "C2" : "C1", BA = ba, Tarih = Day,
                    AcikTutar = open, DovizTipi = sira == 2 ? 1 : 0, ProjeKodu = sira == 4 ? "P1" : null }, "Sira");
        }

        private static string[] Lists(ManualSettlement settlement)
        {
            // Renders the debit and credit lists as Sira:AcikTutar pairs sorted by Sira. A null
            // list becomes empty text.
            return new[] { settlement.BorcListesi, settlement.AlacakListesi }
                .Select(list => list == null ? "" : string.Join(" ", list.OrderBy(x => x.Sira).Select(x => x.Sira + ":" + x.AcikTutar))).ToArray();
        }

        [Fact]
        public void SettlementPreviewListsOpenMovementsNarrowedByTheLists()
        {
            Movements();
            ManualSettlement all = new OzelHesapKapatBll(company.Task(dto: new ManualSettlementPrepareParam { CariKod = "C1" })).PrepareManualSettlementInternal().Data;
            // Closed movement 5, with AcikTutar 0, and C2's row 6 are left out. A preview lists no
            // matches.
            Assert.Equal(new[] { "1:100 2:50", "3:80 4:30" }, Lists(all));
            Assert.Null(all.KapananListesi);

            // Both lists narrow the result. Debit 2 has currency 1, and no debit has project P1,
            // so no debits remain; of the credits only 4 carries P1.
            var narrowed = new ManualSettlementPrepareParam { CariKod = "C1", DovizTipiListesi = new List<int> { 0 }, ProjeKoduListesi = new List<string> { "P1" } };
            Assert.Equal(new[] { "", "4:30" }, Lists(new OzelHesapKapatBll(company.Task(dto: narrowed)).PrepareManualSettlementInternal().Data));
        }

        private static ManualSettlementARPsTra Line(int sira, bool selected) =>
            new ManualSettlementARPsTra { Sira = sira, Secim = selected };

        [Fact]
        public void SettlementMatchesSelectedDebitsAndCreditsUpToTheAmounts()
        {
            Movements();
            // Both sides are limited to 90. Selected debit 1 (100) meets credits 3 and 4 in Sira
            // order: 80 with 3, then 10 with 4, reaching 90. Debit 1 keeps 10 open, credit 4 keeps
            // 20, credit 3 closes, and unselected debit 2 keeps 50.
            var dto = new ManualSettlementSaveParam
            {
                CariKod = "C1", KapatilacakBorcTutari = 90, KapatilacakAlacakTutari = 90,
                BorcListesi = new List<ManualSettlementARPsTra> { Line(1, true), Line(2, false) },
                AlacakListesi = new List<ManualSettlementARPsTra> { Line(3, true), Line(4, true) }
            };

            ManualSettlement after = new OzelHesapKapatBll(company.Task(dto: dto)).SaveManualSettlementInternal().Data;

            Assert.Equal(new[] { "1:10 2:50", "4:20" }, Lists(after));
            Assert.Equal(new[] { "1-3:80", "1-4:10" }, after.KapananListesi.Select(x => x.A_SIRA + "-" + x.B_SIRA + ":" + x.Tutar));
        }

        [Fact]
        public void SettlementCancelUndoesTheSelectedMatchesOnly()
        {
            Movements();
            // Two existing matches: 2–5 for 20, and 1–3 with no amount set.
            company.Sirket.Yaz("TBLOZELHESKAPAT", new OzelHesKapatKapanan { CariKod = "C1", A_SIRA = 2, B_SIRA = 5, Tutar = 20 });
            company.Sirket.Yaz("TBLOZELHESKAPAT", new OzelHesKapatKapanan { CariKod = "C1", A_SIRA = 1, B_SIRA = 3 });
            var dto = new ManualSettlementCancelParam { CariKod = "C1", KapananListesi = new List<ManualSettlementItem> {
                new ManualSettlementItem { A_SIRA = 2, B_SIRA = 5, Secim = true }, new ManualSettlementItem { A_SIRA = 1, B_SIRA = 3 } } };

            // Only the selected 2–5 match is undone. Its 20 returns to debit 2 (50 to 70) and to
            // credit 5 (0 to 20), which brings 5 back into the list, while 1–3 stays.
            ManualSettlement after = new OzelHesapKapatBll(company.Task(dto: dto)).CancelManualSettlementInternal().Data;

            Assert.Equal(new[] { "1:100 2:70", "3:80 4:30 5:20" }, Lists(after));
            Assert.Equal(new[] { "1-3" }, after.KapananListesi.Select(x => x.A_SIRA + "-" + x.B_SIRA));
        }

        [Fact]
        public void FailuresComeBackWithTheCodeOfEachBusinessClass()
        {
            var mrp = new MrpBll(company.Task());
            // MrpBll reports FunctionNotImplemented from GetInternal and JO001 from
            // PrepareOrderBalancing when the task carries no DTO.
            Assert.Equal(new[] { Code(ErrorHelper.ErrorCode.FunctionNotImplemented), Code(ErrorHelper.ErrorCode.JO001) },
                new[] { mrp.GetInternal().ErrorCode, mrp.PrepareOrderBalancing().ErrorCode });

            // An unknown work order number makes recipe selection fail with ExceptionThrown, and
            // the description names that number.
            var recipe = new RecetedenIsemriBll(company.Task(dto: new ProductionOrderFromBOMParam { ProductionOrderNumber = "YOK" })).PrepareProductionOrderItemList();
            Assert.Equal(Code(ErrorHelper.ErrorCode.ExceptionThrown), recipe.ErrorCode);
            Assert.Contains("YOK", recipe.ErrorDesc);

            // A save with no lists and no amounts reports NotImplemented.
            var settlement = new OzelHesapKapatBll(company.Task(dto: new ManualSettlementSaveParam { CariKod = "C1" })).SaveManualSettlementInternal();
            Assert.Equal(Code(ErrorHelper.ErrorCode.NotImplemented), settlement.ErrorCode);
        }
    }
}
