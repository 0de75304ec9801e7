/*
 * Checks that ToComUpdated copies onto an engine record only the values a deserialized REST model
 * carries, leaving every other field of the record unchanged. The first test runs the full read,
 * merge and write cycle through Company.Sirket, with a body serialized from the client-side
 * PlanningRecord. The other tests apply ToComUpdated to records built in memory. Empty text, false
 * and zero all count as sent values, so only a field's absence from the model leaves it untouched.
 */
using System;
using System.Linq;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using Newtonsoft.Json;
using Xunit;
using ClientPlanningRecord = NetOpenX.Rest.Client.Model.NetOpenX.PlanningRecord;

namespace NetOpenX.Rest.Tests
{
    public class PartialUpdateTests
    {
        /// <summary>
        /// Key columns given to every Yaz on TBLCARISTOK. Because the second write uses the same
        /// keys, it updates the first row instead of adding another, and the Single() read at the
        /// end depends on that.
        /// </summary>
        private static readonly string[] PlanKeys = { "Stok_Kodu", "CARI_KOD", "YapKod", "BASTAR", "Sube_Kodu" };

        [Fact]
        public void PlanningRecordUpdateWritesOnlyTheFieldsTheClientSent()
        {
            using (Company company = new Company())
            {
                // Seeds values the client will not send, such as PLAN_AY_SAYISI, KayitTarihi,
                // CARI_KOD and BASTAR, so the test can see that they survive the update.
                company.Sirket.Yaz("TBLCARISTOK", new PlanlamaKayitlari
                {
                    Stok_Kodu = "M1", CARI_KOD = "C1", YapKod = "Y1", BASTAR = new DateTime(2024, 1, 1),
                    Lot_Size = 10, Kilit = "H", PLAN_AY_SAYISI = 3, KayitTarihi = new DateTime(2023, 5, 6)
                }, PlanKeys);
                // Only these four properties are set on the client model. The assertions require
                // that fields it leaves unset do not overwrite the stored ones.
                string body = JsonConvert.SerializeObject(new ClientPlanningRecord
                {
                    Lot_Size = 25, Kilit = "E", Oncelik = 2, DuzeltmeTarihi = new DateTime(2024, 2, 3)
                });

                // ToComUpdated takes the record by ref, so the merged values end up in this
                // variable before it is written back.
                PlanlamaKayitlari record = company.Sirket.Oku<PlanlamaKayitlari>("TBLCARISTOK", "Stok_Kodu=@p0", "M1").Single();
                // The client model's JSON is read into the server-side PlanningRecord, as in a
                // REST round trip.
                JsonConvert.DeserializeObject<PlanningRecord>(body).ToComUpdated(ref record);
                company.Sirket.Yaz("TBLCARISTOK", record, PlanKeys);

                PlanlamaKayitlari saved = company.Sirket.Oku<PlanlamaKayitlari>("TBLCARISTOK", "").Single();
                Assert.Equal(25, saved.Lot_Size);
                Assert.Equal("E", saved.Kilit);
                Assert.Equal(2, saved.Oncelik);
                Assert.Equal(new DateTime(2024, 2, 3), saved.DuzeltmeTarihi);
                // Fields absent from the body keep their stored values.
                Assert.Equal(3, saved.PLAN_AY_SAYISI);
                Assert.Equal(new DateTime(2023, 5, 6), saved.KayitTarihi);
                Assert.Equal("C1", saved.CARI_KOD);
                Assert.Equal(new DateTime(2024, 1, 1), saved.BASTAR);
            }
        }

        [Fact]
        public void StockTransactionUpdateWritesOnlyTheSentFieldsDatesIncluded()
        {
            // Both dates are set beforehand. Sthar_Tarih is sent and must change; Vade_Tarihi is
            // not sent and must stay as it was.
            StokHareket transaction = new StokHareket
            {
                IncKeyNo = 7, Stok_Kodu = "M1", Fisno = "F0001", Sthar_Gcmik = 4, DEPO_KODU = 1, Sthar_Htur = "A",
                Sthar_Tarih = new DateTime(2024, 3, 1), Vade_Tarihi = new DateTime(2024, 4, 1)
            };
            // Written by hand, so exactly four properties are present. The date is an ISO string
            // that Json.NET reads as a DateTime.
            string body = "{\"Sthar_Gcmik\":6.5,\"DEPO_KODU\":2,\"Sthar_Aciklama\":\"moved\",\"Sthar_Tarih\":\"2024-03-05T00:00:00\"}";

            JsonConvert.DeserializeObject<ItemTransactions>(body).ToComUpdated(ref transaction);

            Assert.Equal(6.5, transaction.Sthar_Gcmik);
            Assert.Equal(2, transaction.DEPO_KODU);
            Assert.Equal("moved", transaction.Sthar_Aciklama);
            Assert.Equal(new DateTime(2024, 3, 5), transaction.Sthar_Tarih);
            Assert.Equal(new DateTime(2024, 4, 1), transaction.Vade_Tarihi);
            Assert.Equal("F0001", transaction.Fisno);
            Assert.Equal("A", transaction.Sthar_Htur);
        }

        [Fact]
        public void EmptyTextFalseAndZeroAreValuesAndOverwriteWhatTheEngineHeld()
        {
            // ABCKODU is never set on the update model, so it checks that an untouched field stays
            // "A".
            PlanlamaKayitlari record = new PlanlamaKayitlari { Kilit = "H", TransactSupport = true, Lot_Size = 10, ABCKODU = "A" };
            new PlanningRecord { Kilit = "", TransactSupport = false, Lot_Size = 0 }.ToComUpdated(ref record);
            Assert.Equal("", record.Kilit);
            Assert.False(record.TransactSupport);
            Assert.Equal(0, record.Lot_Size);
            Assert.Equal("A", record.ABCKODU);

            StokHareket transaction = new StokHareket { Sthar_Aciklama = "old", SonKayitNoAl = true, Sthar_Gcmik = 4 };
            // The same three kinds of value on the transaction model: an empty string, false and 0
            // replace "old", true and 4.
            new ItemTransactions { Sthar_Aciklama = "", SonKayitNoAl = false, Sthar_Gcmik = 0 }.ToComUpdated(ref transaction);
            Assert.Equal("", transaction.Sthar_Aciklama);
            Assert.False(transaction.SonKayitNoAl);
            Assert.Equal(0, transaction.Sthar_Gcmik);
        }
    }
}
