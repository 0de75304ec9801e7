using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
    public class FaturaTests
    {
        // Rows of the line extras table, read as the stand-in keeps them.
        public class LineExtra
        {
            public string STra_FATIRSNO { get; set; }
            public int Sira { get; set; }
            public string Tur { get; set; }
            public int No { get; set; }
            public string Aciklama { get; set; }
            public string AsortiKod { get; set; }
        }

        private static ItemSlips Doc(JTFaturaTip tip, string no, string customer, params string[] stocks)
        {
            return new ItemSlips
            {
                FaturaTip = tip,
                FatUst = new ItemSlipsHeader { FATIRS_NO = no, CariKod = customer },
                Kalems = stocks.Select(s => new ItemSlipLines { StokKodu = s, STra_GCMIK = 2, STra_NF = 10, STra_DOVTIP = 0 }).ToList()
            };
        }

        private static void ForgetCurrencies()
        {
            typeof(CurrencyManager).GetField("self", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static TResult<ItemSlips> Post(Company company, ItemSlips doc)
        {
            TResult<ItemSlips> result = new FaturaBll(company.Task(data: doc)).PostInternal();
            Assert.True(result.IsSuccessful, result.ErrorDesc);
            return result;
        }

        [Fact]
        public void SaveNumbersFromTheSeriesAndReturnsTheDocumentAsReadBack()
        {
            using (Company company = new Company())
            {
                company.Sirket.Yaz("TBLCASABIT", new CariJson { Kod = "EFC", EFaturaCari = true });
                ItemSlips doc = Doc(JTFaturaTip.ftPerakendeSatisIade, null, "EFC", "STK1", "STK2");
                doc.Seri = "ABC";
                doc.FatUst.FAT_ALTM2 = -1;
                doc.FatUst.KDV1O = 18; doc.FatUst.KDV1T = 3.6; doc.FatUst.KDV2O = 8; doc.FatUst.KDV2T = 0.8; doc.FatUst.KDV3O = 1; doc.FatUst.KDV3T = 0.1;
                doc.FatUst.KDV4O = 0; doc.FatUst.KDV4T = 0; doc.FatUst.KDV5O = 0; doc.FatUst.KDV5T = 0;
                ItemSlipLines first = doc.Kalems[0];
                first.SeriTakibi = "E";
                first.KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "S-1", Miktar = 1 }, new ItemSlipLineSeries { Seri1 = "S-2", Miktar = 1 } };
                first.SatirBaziAciks = new List<string> { "note 1", "note 2" };
                first.Asorti = new List<ItemSlipLineAssortment> { new ItemSlipLineAssortment { AsortiKod = "AS1", AozDegerKod = "M", SetMiktar = 1, Fiyat = 5 } };
                doc.Kalems[1].KalemSeri = new List<ItemSlipLineSeries> { new ItemSlipLineSeries { Seri1 = "NOT-TRACKED" } };
                doc.Tahsilats = new List<MixedReceipts> { new MixedReceipts { KasaKodu = "K1", Tutar = 23.6 } };

                ItemSlips saved = Post(company, doc).Data;

                string number = "ABC" + DateTime.Today.Year + "000000001";
                Assert.Equal(number, saved.FatUst.FATIRS_NO);
                Assert.Equal(JTFaturaTip.ftPerakendeSatisIade, saved.FaturaTip);
                Assert.Equal(3.6, saved.FatUst.KDV1T);
                Assert.Equal(new[] { "STK1", "STK2" }, saved.Kalems.Select(k => k.StokKodu));
                Assert.Equal(new[] { "S-1", "S-2" }, saved.Kalems[0].KalemSeri.Select(s => s.Seri1));
                Assert.Empty(saved.Kalems[1].KalemSeri);
                List<LineExtra> extras = company.Sirket.Oku<LineExtra>("TBLSTHAREK", "STra_FATIRSNO=@p0 ORDER BY Tur, No", number);
                Assert.Equal(new[] { "ACIK:1:note 1", "ACIK:2:note 2", "ASORTI:1:AS1" }, extras.Select(e => e.Tur + ":" + e.No + ":" + (e.Aciklama ?? e.AsortiKod)));
                Assert.Single(company.Sirket.Oku<MixedReceipts>("TBLHIZLITAHSILAT", "FATIRS_NO=@p0", number));

                // A customer without e-invoices takes the plain series; a held number is refused.
                Assert.Equal("ABC000000000001", Post(company, new ItemSlips { FaturaTip = JTFaturaTip.ftPerakendeSatisIade, Seri = "ABC", FatUst = new ItemSlipsHeader { CariKod = "C2" } }).Data.FatUst.FATIRS_NO);
                TResult<ItemSlips> again = new FaturaBll(company.Task(data: Doc(JTFaturaTip.ftPerakendeSatisIade, number, "EFC", "STK1"))).PostInternal();
                Assert.False(again.IsSuccessful);
                Assert.Equal(((int)ErrorHelper.ErrorCode.DorlevelInsertItemError).ToString(), again.ErrorCode);
            }
        }

        [Fact]
        public void ListGivesThePageOfTheTypeWithLinesAndEWaybillInfo()
        {
            using (Company company = new Company())
            {
                company.Sirket.Yaz("TBLDOVIZ", new ForExs { Sira = 1, ISIM = "USD" });
                ItemSlips waybill = Doc(JTFaturaTip.ftToptanSatisIrsaliye, "IRS1", "C1", "A", "B");
                waybill.Kalems[1].STra_DOVTIP = 1;
                waybill.FatUst.EIrsaliye = true;
                waybill.EIrsEkBilgi = new EWaybillInfo { PLAKA = "34 AB 12" };
                Post(company, waybill);
                Post(company, Doc(JTFaturaTip.ftToptanSatisIrsaliye, "IRS2", "C2", "C"));
                Post(company, Doc(JTFaturaTip.ftSiparis, "SIP1", "C1", "D"));

                // The currency cache is process-wide: it is loaded here from this company and
                // left empty again at the end, as other tests find it.
                ForgetCurrencies();
                TSelectData<ItemSlips> list = new FaturaBll(company.Task(dto: JTFaturaTip.ftToptanSatisIrsaliye)).GetInternal();

                Assert.True(list.IsSuccessful, list.ErrorDesc);
                Assert.Equal(2, list.TotalCount);
                Assert.Equal(new[] { "IRS1", "IRS2" }, list.Data.Select(d => d.FatUst.FATIRS_NO));
                Assert.Equal(new[] { "A", "B" }, list.Data[0].Kalems.Select(k => k.StokKodu));
                Assert.Equal(new[] { "TL", "USD" }, list.Data[0].Kalems.Select(k => k.DovizAdi));
                Assert.Equal("34 AB 12", list.Data[0].EIrsEkBilgi.PLAKA);
                Assert.Null(list.Data[1].EIrsEkBilgi.PLAKA);
                Assert.Equal(new[] { "D" }, new FaturaBll(company.Task(dto: JTFaturaTip.ftSiparis)).GetInternal().Data.Single().Kalems.Select(k => k.StokKodu));
                ForgetCurrencies();
            }
        }

        [Fact]
        public void DepotTypesTakeTheirLinesByTheDepotFilter()
        {
            using (Company company = new Company())
            {
                Post(company, Doc(JTFaturaTip.ftDepo, "D1", "C1", "MAIN"));
                Post(company, Doc(JTFaturaTip.ftLokalDepo, "D1", "C1", "LOCAL1", "LOCAL2"));
                Post(company, Doc(JTFaturaTip.ftAmbarG, "D1", "C1", "WAREHOUSE"));

                Func<JTFaturaTip, IEnumerable<string>> lines = t => new FaturaBll(company.Task(dto: t)).GetInternal().Data.Single().Kalems.Select(k => k.StokKodu);
                Assert.Equal(new[] { "MAIN" }, lines(JTFaturaTip.ftDepo));
                Assert.Equal(new[] { "LOCAL1", "LOCAL2" }, lines(JTFaturaTip.ftLokalDepo));
                Assert.Equal(new[] { "WAREHOUSE" }, lines(JTFaturaTip.ftAmbarG));
            }
        }

        [Fact]
        public void ReadByIdOrParamAndDeleteThenReadFails()
        {
            using (Company company = new Company())
            {
                Post(company, Doc(JTFaturaTip.ftToptanAlisIrsaliye, "AI1", "C1", "X", "Y"));
                Post(company, Doc(JTFaturaTip.ftToptanAlisIrsaliye, "AI2", "C1", "Z"));
                ItemSlipsParam param = new ItemSlipsParam { DocumentType = JTFaturaTip.ftToptanAlisIrsaliye, DocumentNumber = "AI2", CustomerCode = "C1" };

                TResult<ItemSlips> byId = new FaturaBll(company.Task(id: "ftToptanAlisIrsaliye;AI1;C1")).GetInternalById();
                TResult<ItemSlips> byParam = new FaturaBll(company.Task(dto: param)).GetInternalById();

                Assert.True(byId.IsSuccessful, byId.ErrorDesc);
                Assert.Equal(new[] { "X", "Y" }, byId.Data.Kalems.Select(k => k.StokKodu));
                Assert.Equal("Z", byParam.Data.Kalems.Single().StokKodu);

                Assert.True(new FaturaBll(company.Task(id: "ftToptanAlisIrsaliye;AI1;C1")).DeleteInternal().IsSuccessful);
                Assert.True(new FaturaBll(company.Task(dto: param)).DeleteInternal().IsSuccessful);
                TResult<ItemSlips> gone = new FaturaBll(company.Task(id: "ftToptanAlisIrsaliye;AI1;C1")).GetInternalById();
                Assert.False(gone.IsSuccessful);
                Assert.Equal(((int)ErrorHelper.ErrorCode.GeneralException).ToString(), gone.ErrorCode);
                Assert.Contains("AI1", gone.ErrorDesc);
                Assert.Equal(0, new FaturaBll(company.Task(dto: JTFaturaTip.ftToptanAlisIrsaliye)).GetInternal().TotalCount);
                TResult<string> deleteAgain = new FaturaBll(company.Task(dto: param)).DeleteInternal();
                Assert.Equal(((int)ErrorHelper.ErrorCode.DorlevelDeleteItemError).ToString(), deleteAgain.ErrorCode);
            }
        }

        [Fact]
        public void HtmlShowsTheReadDocument()
        {
            using (Company company = new Company())
            {
                Post(company, Doc(JTFaturaTip.ftToptanSatisIrsaliye, "H1", "C1", "STK<1>", "STK2"));
                ItemSlipsCodeParam param = new ItemSlipsCodeParam { DocumentType = JTFaturaTip.ftToptanSatisIrsaliye, DocumentNumber = "H1", CustomerCode = "C1", Code = "DESIGN1" };

                TResult<string> html = new FaturaBll(company.Task(dto: param)).GetHtmlItemSlips();

                Assert.True(html.IsSuccessful, html.ErrorDesc);
                Assert.Contains("<title>DESIGN1</title>", html.Data);
                Assert.Contains("<h1>H1</h1>", html.Data);
                Assert.Contains("STK&lt;1&gt;", html.Data);
                Assert.Contains("STK2", html.Data);
                param.DocumentNumber = "H2";
                Assert.Equal(((int)ErrorHelper.ErrorCode.Unknown).ToString(), new FaturaBll(company.Task(dto: param)).GetHtmlItemSlips().ErrorCode);
            }
        }

        [Fact]
        public void NumbersFollowTheDocumentsHeld()
        {
            using (Company company = new Company())
            {
                Post(company, Doc(JTFaturaTip.ftSiparis, "SP0000000000041", "C1", "A"));
                Post(company, Doc(JTFaturaTip.ftSiparis, "EAB" + DateTime.Today.Year + "000000007", "C1", "A"));
                Func<string, ItemSlipsCodeParam> code = c => new ItemSlipsCodeParam { DocumentType = JTFaturaTip.ftSiparis, Code = c };

                Assert.Equal("SP0000000000042", new FaturaBll(company.Task(dto: code("SP"))).NewNumber().Data);
                Assert.Equal("EAB" + DateTime.Today.Year + "000000008", new FaturaBll(company.Task(dto: code("EAB"))).NewEItemSlipsNumber().Data);
                Assert.Equal("XY0000000000001", new FaturaBll(company.Task(dto: code("XY"))).NewNumber().Data);
                Assert.Equal("A0100", new FaturaBll(company.Task(dto: code("A0099"))).IncrementNumber().Data);
            }
        }

        [Fact]
        public void RightsAreCheckedPerTypeAndUpdatesAreRefused()
        {
            using (Company company = new Company())
            {
                Tuple<int, int, TNXHakTipi> right = Tuple.Create(40, 3, TNXHakTipi.hkOku);
                lock (Kernel.StandInReddedilenHaklar) Kernel.StandInReddedilenHaklar.Add(right);
                try
                {
                    TSelectData<ItemSlips> refused = new FaturaBll(company.Task(dto: JTFaturaTip.ftAmbarG)).GetInternal();
                    Assert.False(refused.IsSuccessful);
                    Assert.Contains("yetkisi yok", refused.ErrorDesc);
                }
                finally
                {
                    lock (Kernel.StandInReddedilenHaklar) Kernel.StandInReddedilenHaklar.Remove(right);
                }
                Assert.Equal(((int)ErrorHelper.ErrorCode.DorlevelUpdateItemError).ToString(), new FaturaBll(company.Task(data: Doc(JTFaturaTip.ftSiparis, "1", "C1"))).PutInternal().ErrorCode);
                Assert.False(new FaturaBll(company.Task()).PatchInternal().IsSuccessful);
            }
        }
    }
}
