/*
 * Runs the database utilities against the shared test database, with each test starting from the
 * same data. xUnit constructs the class once per test. The constructor first points the variable
 * back at the reachable database, since a failure test may have switched it. It then empties every
 * table the utilities touch and inserts a small linked data set: two customers with complaints and
 * notes, parts and production orders, documents with serial numbers, a priced report type and a
 * person, fixed assets with their checks, and the required check intervals.
 */
using Telbetor.SF.UI.Informer;
using Telbetor.SF.Utilities;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary> The Oracle-backed utilities, through the Oracle client stand-in on PostgreSQL. </summary>
    [Collection("sessions-database")]
    public class DatabaseTests
    {
        private readonly Database m_Database;

        public DatabaseTests(Database database)
        {
            m_Database = database;
            database.Reachable();
            // One TRUNCATE empties all the tables, so rows left by an earlier test cannot change
            // counts such as the single row expected in telbetor_kontrole.
            database.Execute(@"
                TRUNCATE telbetor_lp_raport_raport, telbetor_lp_raport_typ, telbetor_lp_raport_cennik, osoby, kontrahenci, kontrahenci_firma, reklamacje,
                  telbetor_historia_uwag_przegladu, indeksy, zlecenia_produkcyjne, dokumenty, pozycje_dokumentow, pozycje_dokumentow_serie, mrp_marszruty_zlecen,
                  mrp_struktury_zlecen, telbetor_v_srodki_trwale, telbetor_pr_srodki_trwale, telbetor_pr_rodzaje_sprawdzen, telbetor_pr_sprawdzenia,
                  telbetor_pr_wymagane_sprawdzenia, telbetor_kontrole, telbetor_kontrole_bledy, telbetor_tel_komunikaty;
                INSERT INTO kontrahenci VALUES (7, 'Zakład Pomiarowy', 'Polna', '5', '3', '58-100', 'Świdnica'), (8, 'Elektro', 'Długa', '1', NULL, '00-001', 'Warszawa');
                INSERT INTO kontrahenci_firma VALUES (70, 7), (80, 8);
                INSERT INTO reklamacje VALUES
                  (1, 70, 'ZS/5/24', 'AB12345', 'Naprawa MIC-30', 'PRZYJETE', '2024-04-01', '2024-04-03'),
                  (2, 70, 'ZS/4/24', 'AB12345', 'Przegląd', 'ZAKONCZONE', '2024-03-01', NULL),
                  (3, 80, 'ZS/6/24', 'XY777', 'Naprawa', 'PRZYJETE', '2024-05-01', NULL);
                INSERT INTO telbetor_historia_uwag_przegladu VALUES (1, 'Wymiana bezpiecznika', '2024-04-02 10:00'), (1, 'Kalibracja', '2024-04-03 12:00'), (3, 'Bez uwag', '2024-05-02 08:00');
                INSERT INTO indeksy VALUES (1, 'WMXXMIC30', 'Miernik MIC-30 wersja chińska', 'PEBJ'), (2, 'OB-2', 'Obudowa', 'G'), (3, 'WMXXMPI', 'Miernik MPI', 'PEBJ');
                INSERT INTO zlecenia_produkcyjne VALUES
                  ('ZP/1/24', 1, 'O', '2024-03-01', '1', 5, 'ZR', '2024-01-01'),
                  ('ZP/2/24', 2, 'O', '2024-02-01', '1', 1, 'ZS', '2024-01-02'),
                  ('ZP/3/24', 2, 'Z', '2024-01-01', '1', 1, 'ZS', '2024-01-03'),
                  ('ZS/5/24', 3, 'O', '2024-06-01', '1', 2, 'ZR', '2024-04-01');
                INSERT INTO dokumenty VALUES (1, 'RW', 'RE', '2024-02-10', 'MAG'), (2, 'PW', 'KS', '2020-01-01', 'REKSDR'), (3, 'RW', 'KS', '2024-02-12', 'MAG');
                INSERT INTO pozycje_dokumentow VALUES (1, 1, 'ZP/1/24', 1, 11, 1), (2, 1, 'ZP/1/24', 1, NULL, 2), (3, 1, 'ZP/1/24', 1, 11, 1), (1, 2, 'ZP/2/24', 2, NULL, 1);
                INSERT INTO pozycje_dokumentow_serie VALUES (1, 1, 'AB12001'), (3, 1, 'AB12009'), (1, 2, 'AB12345');
                INSERT INTO mrp_marszruty_zlecen VALUES (10, 'ZP/1/24');
                INSERT INTO mrp_struktury_zlecen VALUES (11, 10, 99);
                INSERT INTO telbetor_lp_raport_typ VALUES (4, 'MIC-30');
                INSERT INTO telbetor_lp_raport_cennik VALUES (4, 150, 2.5);
                INSERT INTO osoby VALUES (42, 'JKOWALSKI');
                INSERT INTO telbetor_v_srodki_trwale VALUES ('INV1', 'F-100', 'Kalibrator'), ('INV2', 'F-200', 'Multimetr'), ('INV3', 'F-300', 'Zasilacz');
                INSERT INTO telbetor_pr_srodki_trwale VALUES ('INV1', 1, 'LP'), ('INV2', 2, 'LPR'), ('INV3', 3, 'PROD');
                INSERT INTO telbetor_pr_rodzaje_sprawdzen VALUES ('W'), ('K');
                INSERT INTO telbetor_pr_sprawdzenia VALUES (1, 'W', '2023-03-10', 'S1'), (1, 'W', '2024-03-10', 'S2'), (2, 'W', '2024-01-31', 'S3'), (2, 'K', '2024-06-01', 'S4'), (3, 'W', '2024-01-01', 'S5');
                INSERT INTO telbetor_pr_wymagane_sprawdzenia VALUES (1, 'W', 12), (2, 'W', 1), (2, 'K', 24), (3, 'W', 12);");
        }

        [Fact]
        public void LaboratoryCertificateNumberTakesTheNextNumberAndStoresIt()
        {
            var numbers = new LaboratoryCertificateNumber();
            // Stored numbers end in a two-digit year, and the non-numeric entry must not stop the
            // lookup.
            m_Database.Execute("INSERT INTO telbetor_lp_raport_raport (nr_swiadectwa) VALUES ('56/23'), ('57/24'), ('---')");
            var next = numbers.GetLatestLaboratoryCertifcateNumber();
            // 57 is the largest leading number stored, so the next one is 58.
            Assert.Equal(58, next);

            Assert.True(numbers.WriteCertificateNumber("AB12345", "MIC-30", next, 42));
            // The written row gets type id 4 from the type name, and price 150 and time 2.5 from
            // that type's price list. It also gets the number with the current two-digit year
            // after the slash, and the laborant's name taken from person 42.
            Assert.Equal($"4|AB12345|150|2.5|58/{DateTime.Now.Year - 2000}|JKOWALSKI", m_Database.Scalar(
                "SELECT concat_ws('|', id_typ, nr_seryjny, cena, czas_wzorcowania, nr_swiadectwa, laborant) FROM telbetor_lp_raport_raport WHERE nr_seryjny IS NOT NULL"));
            // The newly written 58 now counts, so the next number moves on to 59.
            Assert.Equal(59, numbers.GetLatestLaboratoryCertifcateNumber());
        }

        [Fact]
        public void LaboratoryCertificateNumberComparesTheStoredNumbersAsNumbers()
        {
            m_Database.Execute("INSERT INTO telbetor_lp_raport_raport (nr_swiadectwa) VALUES ('9/24'), ('10/24')");
            // Compared as text, 9 would rank above 10; the expected 11 shows the leading numbers
            // are compared as numbers.
            Assert.Equal(11, new LaboratoryCertificateNumber().GetLatestLaboratoryCertifcateNumber());
        }

        [Fact]
        public void CertificateCustomersReadsTheCustomerOfAnOrder()
        {
            Assert.True(CertificateCustomers.CheckOracleConnection());
            // The serial is given in lower case and with a suffix, yet it still matches complaint
            // 1. The customer is reached through that complaint's company id 70, which maps to
            // contractor 7.
            var customer = CertificateCustomers.GetCustomerFromOracle("ZS/5/24", "ab12345-x");
            // Street, house number and flat number are joined as street, space, house, slash,
            // flat.
            Assert.Equal(("Zakład Pomiarowy", "Polna 5/3", "58-100", "Świdnica", true), (customer.CompanyName, customer.Street, customer.PostalCode, customer.City, customer.Result));
            // This order still gives its customer, and the missing flat number drops the slash.
            // Its complaint carries another serial, though, so Result is false.
            var other = CertificateCustomers.GetCustomerFromOracle("ZS/6/24", "AB12345");
            Assert.Equal(("Długa 1", false), (other.Street, other.Result));
            // An unknown order gives an empty company name rather than null or an exception.
            Assert.Equal("", CertificateCustomers.GetCustomerFromOracle("ZS/0/00", "AB12345").CompanyName);
        }

        [Fact]
        public void UsedDeviceCertificatesListsTheLaboratoryDevicesWithTheirLastValidDay()
        {
            // INV3 is used by production, not by the laboratory, so only the first two devices are
            // expected.
            var devices = new UsedDeviceCertificates().UsedDevices.OrderBy(d => d.SerialNumber).Select(d => (d.SerialNumber, d.Description, d.CertificateDate));
            // Each date is the latest check plus its required interval, less one day, so INV1's
            // latest yearly check runs out one day short of twelve months on. For INV2, the
            // monthly check done on the last day of January runs out the day before one month on.
            // That comes well before its two-yearly check would expire, so the earliest expiry
            // among the required checks is the one given.
            Assert.Equal(new[] { ("F-100", "Kalibrator", new DateTime(2025, 3, 9)), ("F-200", "Multimetr", new DateTime(2024, 2, 28)) }, devices);
        }

        [Fact]
        public void OrdersParametersFindsTheOrdersOfANumberASerialAndADevice()
        {
            var orders = new OrdersParameters();
            // The number is used as a LIKE pattern and matched regardless of case; the part name
            // Obudowa comes from the order's part.
            orders.OrderNumbersByNumber("zp/2%");
            Assert.Equal(("ZP/2/24", "Obudowa"), (orders.OrderNumber, orders.PartName));
            // ZP/1/24's part description names a Chinese version and is expected to give zh-CN;
            // other orders fall back to en-GB.
            Assert.Equal("zh-CN", orders.LanguageVersionByOrderNumber("zp/1/24"));
            Assert.Equal("en-GB", orders.LanguageVersionByOrderNumber("ZP/2/24"));

            // Two complaints carry AB12345, and the order of the newer one, ZS/5/24, is expected
            // here, also for the lower-case serial.
            orders.OrderNumbersBySerialNumber("ab12345");
            Assert.Equal("ZS/5/24", orders.OrderNumber);
            orders.ServiceOrderNumbersBySerialNumber("AB12345");
            Assert.Equal("ZS/5/24", orders.OrderNumber);
            orders.LaboratoryOrderNumberBySerialNumber("xy777");
            Assert.Equal("ZS/6/24", orders.OrderNumber);
            // A fragment from the middle of an order number is enough to find the order.
            orders.LaboratoryOrderNumberByOrder("S/6");
            Assert.Equal("ZS/6/24", orders.OrderNumber);

            // Only ZP/1/24's part symbol contains MIC30, so a single row is expected, with the
            // order's quantity of 5 as its second value.
            orders.ServiceOrderNumbersByDeviceName("MIC30");
            Assert.Equal(new object[] { "ZP/1/24", 5, 2 }, orders.OrderNumbers.Rows.Cast<System.Data.DataRow>().Single().ItemArray);
        }

        [Fact]
        public void QualityPlatformRecordsAnErrorUnderItsOrderAndReadsItBack()
        {
            var platform = new QualityPlatform();
            Assert.True(platform.CheckOracleConnection());
            // Both errors are recorded under order ZP/1/24; the second one uses operation number
            // 0.
            Assert.True(platform.InsertError("ZP/1/24", "AB12005", "77", "operator", "Broken display", 3));
            Assert.True(platform.InsertError("ZP/1/24", "AB12006", "78", "operator", "Loose knob", 0));

            // The order's control record holds the series symbol AB and the range from AB12001 to
            // AB12009, taken from the serials on the order's document positions. It holds 2 after
            // the two recorded errors.
            Assert.Equal("AB|12001|12009|2", m_Database.Scalar("SELECT concat_ws('|', seria_symbol, seria_start, seria_stop, badana_ilosc) FROM telbetor_kontrole"));
            // Reading back the first serial gives code WN, an empty part index and the error text.
            platform.GetInfromation("AB12005", DateTime.Today, out var errorCode, out var partIndex, out var information);
            Assert.Equal(("WN", "", "Broken display"), (errorCode, partIndex, information));
            // The stored error carries the order's part symbol, the operation number and the
            // session id passed in.
            Assert.Equal("WMXXMIC30|3|77", m_Database.Scalar("SELECT concat_ws('|', indeks_podzespolu, numer_operacji, sessionid) FROM telbetor_kontrole_bledy WHERE seria_start = '12005'"));
            // The second error reuses the order's control record instead of adding a new one.
            Assert.Equal(1L, m_Database.Scalar("SELECT count(*) FROM telbetor_kontrole"));
            // An order with no production record cannot take an error, so the call returns false.
            Assert.False(platform.InsertError("ZP/9/24", "AB12005", "79", "operator", "No such order", 0));
        }

        [Fact]
        public void LaboratoryServiceReviewGivesTheLatestNoteOfEachComplaint()
        {
            // Complaint 1 has two notes, and only the later one, with its time, is expected.
            // Complaint 2 shares the serial but has no notes and adds nothing.
            var review = LaboratoryServiceReview.GetLaboratoryServiceReview("ab12345");
            // Each block is a date line, a status line and a notes line, then the note text and a
            // line of 100 dashes.
            Assert.Equal("Data : " + new DateTime(2024, 4, 3, 12, 0, 0) + Environment.NewLine + "Status : PRZYJETE" + Environment.NewLine + "Uwagi : " + Environment.NewLine
                + "Kalibracja" + Environment.NewLine + new string('-', 100) + Environment.NewLine, review);
            // A serial with no complaints gives an empty string.
            Assert.Equal("", LaboratoryServiceReview.GetLaboratoryServiceReview("none"));
        }

        [Fact]
        public void TheInformerQueuesATextAndAPredefinedMessage()
        {
            // A text containing an apostrophe must be stored as given, with an empty predefined
            // flag.
            Assert.True(new SoneliaCaller(600100200, "Meter ready: O'Neil").OperationResult);
            Assert.True(new SoneliaCaller(600100201, SoneliaPredefinedMessage.ServiceLineF07).OperationResult);
            // A predefined message is stored by its name with the flag T. Rows are read back in id
            // order, which is the order in which they were queued.
            Assert.Equal("600100200|Meter ready: O'Neil|;600100201|ObslugaLini_F-07|T", m_Database.Scalar(
                "SELECT string_agg(concat_ws('|', nr_telefonu, tekst, coalesce(predefiniowany, '')), ';' ORDER BY id) FROM telbetor_tel_komunikaty"));
        }

        [Fact]
        public void AnUnreachableDatabaseIsReportedAsAFailure()
        {
            // From here on the variable names a port where nothing answers; the next test's
            // constructor points it back.
            m_Database.Unreachable();
            var reported = new List<object>();
            // The sender of each failure report is the exception itself, which the last assertion
            // checks.
            EventHandler report = (sender, e) => reported.Add(sender);
            var numbers = new LaboratoryCertificateNumber();
            numbers.ExternalConnectionExceptionEvent += report;
            var orders = new OrdersParameters();
            orders.ExternalConnectionExceptionEvent += report;
            // This event is static, so the handler is removed in finally to keep it from outliving
            // the test.
            LaboratoryServiceReview.ExternalConnectionExceptionEvent += report;
            try
            {
                // Failures give defaults instead of throwing: -1, false, an empty list, en-GB or
                // an empty string.
                Assert.Equal(-1, numbers.GetLatestLaboratoryCertifcateNumber());
                Assert.False(numbers.WriteCertificateNumber("AB1", "MIC-30", 1, 42));
                Assert.False(CertificateCustomers.CheckOracleConnection());
                Assert.False(new QualityPlatform().InsertError("ZP/1/24", "AB12005", "1", "operator", "x", 0));
                Assert.False(new SoneliaCaller(1, "x").OperationResult);
                Assert.Empty(new UsedDeviceCertificates().UsedDevices);
                Assert.Equal("en-GB", orders.LanguageVersionByOrderNumber("ZP/1/24"));
                Assert.Equal("", LaboratoryServiceReview.GetLaboratoryServiceReview("AB12345"));
                // The four reports come from the three subscribed sources; the other utilities
                // fail without reporting to this handler.
                Assert.Equal(4, reported.Count);
                Assert.All(reported, sender => Assert.IsAssignableFrom<Exception>(sender));
            }
            finally
            {
                LaboratoryServiceReview.ExternalConnectionExceptionEvent -= report;
            }
        }

        [Fact]
        public void AnUnreachableDatabaseIsAFailureAlsoWithNobodyListening()
        {
            // No handler is attached here, so a failure must still return the defaults rather than
            // throw on an event nobody listens to.
            m_Database.Unreachable();
            var orders = new OrdersParameters();
            orders.OrderNumbersByNumber("ZP/1/24");
            orders.ServiceOrderNumbersByDeviceName("MIC30");
            // The order lookups leave an empty order number and an empty table.
            Assert.Equal(("", 0), (orders.OrderNumber, orders.OrderNumbers.Rows.Count));
            Assert.Equal("en-GB", orders.LanguageVersionByOrderNumber("ZP/1/24"));
            Assert.Equal(-1, new LaboratoryCertificateNumber().GetLatestLaboratoryCertifcateNumber());
            Assert.Equal("", LaboratoryServiceReview.GetLaboratoryServiceReview("AB12345"));
        }
    }
}
