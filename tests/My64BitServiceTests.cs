/*
 * Exercises each call of My64BitServiceHelper end to end over HTTP, and each test gets a fresh
 * CompanionService on its own loopback port. Documents, series counters and statement headers held
 * in one test therefore never reach another. The constructor picks the port, stores the address in
 * the OAuthItem that every helper call takes, and starts the service; xUnit calls Dispose after
 * the test to stop it. Key and Document build the JSON the helper sends. Fatura asserts success
 * before deserializing the returned document, so a failed call shows the service's error text as
 * the assertion message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Dorlevel64BitService;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.OAuth;
using NetOpenX.Rest.Utils.Json;
using Xunit;

namespace NetOpenX.Rest.Tests
{
    /// <summary>
    /// Every call of My64BitServiceHelper against the companion service's stand-in, started
    /// in-process on a free loopback port for each test.
    /// </summary>
    public class My64BitServiceTests : IDisposable
    {
        // FtIrSip numbers of three document types: invoice, delivery note, order.
        private const string Invoice = "1", DeliveryNote = "3", Order = "9";

        /// <summary>
        /// Created once per test, because xUnit builds a new class instance for every fact, so the
        /// service's held state starts empty each time.
        /// </summary>
        private readonly CompanionService service = new CompanionService();
        private readonly OAuthItem auth;

        public My64BitServiceTests()
        {
            // NetSessionInfo is only an empty JSON object here. The address ends in a slash, and
            // Start listens on the same string that auth carries to every helper call.
            auth = new OAuthItem { NetSessionInfo = "{}", Dorlevel64BitServiceAddress = "http://127.0.0.1:" + FreePort() + "/" };
            service.Start(auth.Dorlevel64BitServiceAddress);
        }

        public void Dispose()
        {
            // Runs after every test, failed ones included, so no listener outlives its test.
            service.Stop();
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused port. The probe is
            // stopped at once so the service can bind the same port afterwards.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Lookup JSON naming a held document by its type, customer code and document number.
        /// Values are pasted in as they are, so they must not contain quotes or backslashes.
        /// </summary>
        private static string Key(string ftIrSip, string customer, string number)
        {
            return "{\"FtIrSip\": \"" + ftIrSip + "\",\"Ust\":{\"Cari\": {\"Kod\": \"" + customer + "\"},\"FatIrs_No\": \"" + number + "\"}}";
        }

        /// <summary>
        /// A full document with one line of 2.5 units of the given stock in depot 1, in series ABC.
        /// Customer and number appear both at top level and under Ust. An empty number leaves
        /// numbering to the service, as the save test shows.
        /// </summary>
        private static string Document(string ftIrSip, string customer, string number, string stock)
        {
            return "{\"CariKod\": \"" + customer + "\",\"FatirsNo\": \"" + number + "\",\"FtIrSip\": \"" + ftIrSip + "\",\"Seri\": \"ABC\"," +
                   "\"Ust\":{\"Cari\":{\"Kod\":\"" + customer + "\"},\"FatIrs_No\":\"" + number + "\"}," +
                   "\"Kalem\":[{\"STra_KOD\":\"" + stock + "\",\"STra_GCMIK\":2.5,\"DEPO_KODU\":1}]}";
        }

        /// <summary>
        /// Sent with every save, calculation and conversion. The tests read KalemAdedi and Siralama
        /// back from FaturaInfo, so the service must return it alongside the document.
        /// </summary>
        private const string Info = "{\"KalemAdedi\":1,\"Siralama\":\"A\"}";

        private static FaturaJson Fatura(TBase64BitExecutionResponse response)
        {
            Assert.True(response.IsSuccess, response.ErrorDescription);
            return JSonSerializer<FaturaJson>.DeSerialize(response.DataJson);
        }

        [Fact]
        public void HealthIsTrueOnlyWhereTheServiceAnswers()
        {
            // Three cases: the running service answers, a free port has no listener, and a string
            // that is not a URI. Both failures must come back as false rather than as an
            // exception.
            Assert.True(My64BitServiceHelper.ServiceHealthCheck(auth.Dorlevel64BitServiceAddress));
            Assert.False(My64BitServiceHelper.ServiceHealthCheck("http://127.0.0.1:" + FreePort() + "/"));
            Assert.False(My64BitServiceHelper.ServiceHealthCheck("not an address"));
        }

        [Fact]
        public void SaveKeepsTheDocumentAndNumbersItFromItsSeries()
        {
            // The number is empty, so the service assigns one: series ABC followed by a 12-digit
            // counter that starts at 1, giving ABC000000000001.
            FaturaJson saved = Fatura(My64BitServiceHelper.SaveItemSlips(auth, Document(Invoice, "C001", "", "STK1"), Info));

            Assert.Equal(1, saved.GnlFat.FtIrSip);
            Assert.Equal("C001", saved.GnlFat.Ust.Cari.Kod);
            Assert.Equal("ABC000000000001", saved.GnlFat.Ust.FatIrs_No);
            Assert.Equal(2.5, Assert.Single(saved.GnlFat.Kalem).STra_GCMIK);
            // The service fills in YedekKalem and Fatuek even though Document sends neither: an
            // empty list and a non-null object.
            Assert.Empty(saved.GnlFat.YedekKalem);
            Assert.NotNull(saved.GnlFat.Fatuek);
            Assert.Equal("A", saved.FaturaInfo.Siralama);
            // A second save in the same series takes the next counter, ABC000000000002, so the
            // counter is kept between calls.
            Assert.Equal("ABC000000000002", Fatura(My64BitServiceHelper.SaveItemSlips(auth, Document(Invoice, "C002", "", "STK1"), Info)).GnlFat.Ust.FatIrs_No);
        }

        [Fact]
        public void ReadGivesTheHeldDocumentAndFailsForAnother()
        {
            // Saved under an explicit number so the read key can name it directly.
            My64BitServiceHelper.SaveItemSlips(auth, Document(Invoice, "C001", "F00000000000007", "STK1"), Info);

            FaturaJson read = Fatura(My64BitServiceHelper.GetItemSlips(auth, Key(Invoice, "C001", "F00000000000007")));
            Assert.Equal("STK1", Assert.Single(read.GnlFat.Kalem).STra_KOD);
            Assert.Equal(1, read.FaturaInfo.KalemAdedi);

            // Same type and number but another customer does not match, so the customer is part of
            // the key. The error text names the customer that was asked for.
            TBase64BitExecutionResponse missing = My64BitServiceHelper.GetItemSlips(auth, Key(Invoice, "C002", "F00000000000007"));
            Assert.False(missing.IsSuccess);
            Assert.Contains("C002", missing.ErrorDescription);
        }

        [Fact]
        public void DeleteRemovesTheDocument()
        {
            My64BitServiceHelper.SaveItemSlips(auth, Document(Invoice, "C001", "F00000000000001", "STK1"), Info);

            // Delete, read, delete again: after the first delete the read fails, and a second
            // delete of a document no longer held also fails.
            Assert.True(My64BitServiceHelper.DeleteItemSlips(auth, Key(Invoice, "C001", "F00000000000001")).IsSuccess);
            Assert.False(My64BitServiceHelper.GetItemSlips(auth, Key(Invoice, "C001", "F00000000000001")).IsSuccess);
            Assert.False(My64BitServiceHelper.DeleteItemSlips(auth, Key(Invoice, "C001", "F00000000000001")).IsSuccess);
        }

        [Fact]
        public void CalculateReturnsTheDocumentWithoutKeepingIt()
        {
            // Calculation returns the processed document but keeps no copy, so a read with the
            // same key fails afterwards.
            FaturaJson calculated = Fatura(My64BitServiceHelper.CalculateItemSlips(auth, Document(Invoice, "C001", "F00000000000001", "STK1"), Info));

            Assert.Equal("STK1", Assert.Single(calculated.GnlFat.Kalem).STra_KOD);
            Assert.False(My64BitServiceHelper.GetItemSlips(auth, Key(Invoice, "C001", "F00000000000001")).IsSuccess);
        }

        [Fact]
        public void ConversionBuildsTheTargetFromTheHeldSource()
        {
            My64BitServiceHelper.SaveItemSlips(auth, Document(Order, "C001", "S00000000000001", "STK1"), Info);

            // The target key has an empty customer, yet the note gets C001 from the source order.
            // Its type, 3, comes from the target key.
            FaturaJson note = Fatura(My64BitServiceHelper.SiparisToIrsaliyeFatura(auth, Key(DeliveryNote, "", "I00000000000001"), Info, Key(Order, "C001", "S00000000000001")));
            Assert.Equal(3, note.GnlFat.FtIrSip);
            Assert.Equal("C001", note.GnlFat.Ust.Cari.Kod);
            Assert.Equal("STK1", Assert.Single(note.GnlFat.Kalem).STra_KOD);

            // The note built above was kept, since it now serves as the source of the invoice. The
            // invoice is then readable as well.
            FaturaJson invoice = Fatura(My64BitServiceHelper.IrsaliyeToFatura(auth, Key(Invoice, "C001", "F00000000000001"), Info, Key(DeliveryNote, "C001", "I00000000000001")));
            Assert.Equal("STK1", Assert.Single(invoice.GnlFat.Kalem).STra_KOD);
            Assert.True(My64BitServiceHelper.GetItemSlips(auth, Key(Invoice, "C001", "F00000000000001")).IsSuccess);

            // Conversion fails when the source key is not held: an unknown note number, or the
            // right order number under another customer.
            Assert.False(My64BitServiceHelper.IrsaliyeToFatura(auth, Key(Invoice, "C001", "F00000000000002"), Info, Key(DeliveryNote, "C001", "I00000000000009")).IsSuccess);
            Assert.False(My64BitServiceHelper.SiparisToIrsaliyeFatura(auth, Key(Invoice, "C001", "F00000000000002"), Info, Key(Order, "C009", "S00000000000001")).IsSuccess);
        }

        [Fact]
        public void NumbersFollowOneAnotherAndSkipHeldOnes()
        {
            string type = "{\"FtIrSip\": \"" + Invoice + "\"}", code = "{\"Code\":\"XYZ\"}";

            // Each request advances the XYZ counter even without a save: 1, then 2.
            Assert.Equal("XYZ000000000001", My64BitServiceHelper.NewItemSlipsNumber(auth, type, code).DataJson);
            Assert.Equal("XYZ000000000002", My64BitServiceHelper.NewItemSlipsNumber(auth, type, code).DataJson);
            // A saved document already holds XYZ000000000003, so the e-document numbering skips it
            // and returns 4. Both number calls therefore share one counter per series.
            My64BitServiceHelper.SaveItemSlips(auth, Document(Invoice, "C001", "XYZ000000000003", "STK1"), Info);
            Assert.Equal("XYZ000000000004", My64BitServiceHelper.NewEItemSlipsNumber(auth, type, code).DataJson);
        }

        [Fact]
        public void StatementHeadersAreKeptUpdatedAndDeleted()
        {
            string header = "{\"Seri\":\"DK\",\"No\":\"1\",\"Aciklama\":\"first\"}";

            // The flag asks for an update. Updating a header not yet held fails, saving with false
            // adds it, and a later call with true replaces Aciklama.
            Assert.False(My64BitServiceHelper.SaveStatmentsHeader(auth, header, true).IsSuccess);
            Assert.True(My64BitServiceHelper.SaveStatmentsHeader(auth, header, false).IsSuccess);
            TBase64BitExecutionResponse updated = My64BitServiceHelper.SaveStatmentsHeader(auth, "{\"Seri\":\"DK\",\"No\":\"1\",\"Aciklama\":\"second\"}", true);
            Assert.True(updated.IsSuccess, updated.ErrorDescription);
            Assert.Contains("second", updated.DataJson);
            // Delete succeeds with the old Aciklama text, so headers are matched by Seri and No
            // alone. A second delete fails because nothing is held any more.
            Assert.True(My64BitServiceHelper.DeleteStatmentsHeader(auth, header).IsSuccess);
            Assert.False(My64BitServiceHelper.DeleteStatmentsHeader(auth, header).IsSuccess);
        }
    }
}
