/*
 * Tests the shared library's data access, conversion, licence and monitoring helpers against a
 * throwaway SQLite file. The base class names a file in the temp folder uniquely, runs the schema
 * script embedded in the library's assembly on it, and deletes it in Dispose. Every DAO is built
 * on the same ConnectionParameter, and Dam makes a new DataAccessManager on each use, so within a
 * test they share only the file. Rows for tables the library cannot write are inserted by hand
 * through Dam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Castle.Core.Logging;
using SYSAVIA.Shared.Basic.DataAccess;
using SYSAVIA.Shared.Basic.DomainItems;
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using SYSAVIA.Shared.LicenceManagement.BusinessLogic;
using SYSAVIA.Shared.LicenceManagement.DomainItems;
using SYSAVIA.Shared.Monitoring.BusinessLogic;
using SYSAVIA.Shared.Monitoring.DomainItems;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// A new SQLite file with the library's schema (embedded Schema.sql) for each test.
    /// </summary>
    public abstract class SharedDatabaseTests : IDisposable
    {
        /// <summary>
        /// A new Guid in the name gives each test instance, and so each xUnit test, its own
        /// database file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "shared-" + Guid.NewGuid().ToString("N") + ".db3");

        protected SharedDatabaseTests()
        {
            Db = new ConnectionParameter("127.0.0.1", file, "tests", "");
            // GetManifestResourceStream returns null for a resource name that does not match, and
            // the StreamReader constructor then throws before any table exists.
            using (var schema = new StreamReader(typeof(DataAccessManager).Assembly.GetManifestResourceStream("SYSAVIA.Shared.Schema.sql")))
            {
                // The whole script runs as one ExecuteNonQuery call.
                Dam.ExecuteNonQuery(schema.ReadToEnd());
            }
        }

        protected ConnectionParameter Db { get; }

        /// <summary>
        /// Each use creates a new DataAccessManager on the same file.
        /// </summary>
        protected DataAccessManager Dam => new DataAccessManager(Db);

        protected static Alarm NewAlarm(string text) => new Alarm { AlarmId = Guid.NewGuid(), AlarmText = text, Category = "Kiln" };

        /// <summary>Adds a project row (the library has no write path for Projects).</summary>
        protected Guid AddProject(int number)
        {
            var id = Guid.NewGuid();
            // The values are bound as named parameters, not written into the SQL text.
            Dam.ExecuteNonQuery("INSERT INTO Projects (Id, Project_Number) VALUES (@Id, @No)", new CommandParameter("@Id", id), new CommandParameter("@No", number));
            return id;
        }

        /// <summary>
        /// File.Delete does nothing if the file is already gone.
        /// </summary>
        public void Dispose() => File.Delete(file);
    }

    /// <summary>
    /// One test per job of the shared library (001), through its own code.
    /// </summary>
    public class SharedLibraryTests : SharedDatabaseTests
    {
        [Fact]
        public void KilnAlarmsAreStoredAndReadBack()
        {
            var dao = new KilnAlarmsDao(Db);
            var project = Guid.NewGuid();
            var alarms = new KilnAlarms { Id = Guid.NewGuid(), KilnId = Guid.NewGuid(), KilnAlias = "K1", Alarms = new List<Alarm> { NewAlarm("Fan 1 failure") } };

            // The alarms are stored under the given project. Each read path below must return an
            // equal object, so KilnAlarms has to compare by value, including its alarm list.
            dao.CreateOrUpdate(project, alarms);

            Assert.Equal(alarms, dao.Read(alarms.Id));
            Assert.Equal(alarms, dao.ReadByKilnId(alarms.KilnId));
            Assert.Equal(alarms, dao.ReadByProjectId(project).Single());
            Assert.True(dao.DeleteByKilnId(alarms.KilnId));
            Assert.Null(dao.ReadByKilnId(alarms.KilnId));
        }

        [Fact]
        public void SystemAlarmsAreStoredAsOneRowPerProject()
        {
            var dao = new SystemAlarmsDao(Db);
            var project = Guid.NewGuid();

            dao.CreateOrUpdate(project, new SystemAlarmsIn { Alarms = new List<Alarm> { NewAlarm("PLC offline") } });
            // A second write for the same project replaces the first. Only its two alarms are read
            // back, and the row's Id is the project id.
            dao.CreateOrUpdate(project, new SystemAlarmsIn { Alarms = new List<Alarm> { NewAlarm("Disk full"), NewAlarm("UPS on battery") } });

            var read = dao.ReadByProjectId(project);
            Assert.Equal(project, read.Id);
            Assert.Equal(new[] { "Disk full", "UPS on battery" }, read.Alarms.Select(a => a.AlarmText));
            Assert.Null(dao.ReadByProjectId(Guid.NewGuid()));
        }

        [Fact]
        public void UpdateFilesKeepMetadataAndContent()
        {
            var dao = new UpdateFilesDao(Db);
            var file = new UpdateFileWithContent
                       {
                           Id = Guid.NewGuid(), FileName = "Update.zip", UpdateVersion = new Version(2, 5), Uploader = "service",
                           UploadTimeStamp = new DateTime(2024, 3, 5, 9, 7, 3), Comment = "", File = new byte[] { 1, 2, 3 }
                       };

            dao.CreateOrUpdate(file);
            dao.ChangeComment(file.Id, "tested");

            // ReadByVersion takes a two-part version text. The stored version reads back with four
            // parts, 2.5 as 2.5.0.0.
            var read = dao.ReadByVersion("2.5");
            Assert.Equal(new Version(2, 5, 0, 0), read.UpdateVersion);
            // The timestamp has whole seconds, so it round-trips exactly.
            Assert.Equal(file.UploadTimeStamp, read.UploadTimeStamp);
            Assert.Equal("tested", read.Comment);
            Assert.Equal(new byte[] { 1, 2, 3 }, dao.GetContent(file.Id));
            Assert.Equal("Update.zip", dao.ReadAll().Single().FileName);
            Assert.True(dao.Delete(file.Id));
            // After Delete, GetContent finds no row and returns null.
            Assert.Null(dao.GetContent(file.Id));
        }

        [Fact]
        public void InofficialUpdateFilesAreLinkedToProjects()
        {
            var dao = new InofficialUpdateFilesDao(Db);
            var project = AddProject(7);
            var file = new UpdateFileWithContent { Id = Guid.NewGuid(), FileName = "Special.zip", File = new byte[] { 9 } };
            dao.CreateOrUpdate(file);

            dao.AddProject(file.Id, 7);
            // Adding the same project number twice leaves a single link, as the GetProjects check
            // below shows.
            dao.AddProject(file.Id, 7);
            // No project has the number: the link is refused and the file keeps its projects.
            Assert.ThrowsAny<Exception>(() => dao.AddProject(file.Id, 99));

            Assert.Equal(new[] { project }, dao.GetProjects(file.Id));
            Assert.Equal(file.Id, dao.ReadAll(7).Single().Id);
            // Inofficial files are kept apart from the official update files, which stay empty.
            Assert.Empty(new UpdateFilesDao(Db).ReadAll());
            dao.RemoveProject(7, file.Id);
            Assert.Empty(dao.ReadAll(7));

            var links = new ProjectsInofficialUpdateFilesDao(Db);
            // A link written directly through the link DAO counts the same as one from AddProject.
            // Deleting by project id removes it.
            links.CreateOrUpdate(new ProjectInofficialUpdateFile { Id = Guid.NewGuid(), ProjectId = project, InofficialUpdateFileId = file.Id });
            Assert.Equal(new[] { project }, dao.GetProjects(file.Id));
            Assert.True(links.DeleteByProjectId(project));
            Assert.Empty(dao.GetProjects(file.Id));
        }

        [Fact]
        public void ButlerFilesAreReadDeletedAndLinked()
        {
            var project = AddProject(12);
            var butler = Guid.NewGuid();
            var inofficial = Guid.NewGuid();
            // These tables have no write path in the library, so the rows are inserted by hand.
            Dam.ExecuteNonQuery("INSERT INTO ButlerFiles (Id, FileName) VALUES (@Id, @Name)", new CommandParameter("@Id", butler), new CommandParameter("@Name", "Butler.xml"));
            Dam.ExecuteNonQuery("INSERT INTO InofficialButlerFiles (Id, FileName) VALUES (@Id, @Name)", new CommandParameter("@Id", inofficial), new CommandParameter("@Name", "Special.xml"));
            var links = new ProjectsInofficialButlerFilesDao(Db);
            var inofficialDao = new InofficialButlerFilesDao(Db);

            links.CreateOrUpdate(new ProjectInofficialButlerFile { Id = Guid.NewGuid(), ProjectId = project, InofficialButlerFileId = inofficial });

            Assert.Equal("Butler.xml", new ButlerFilesDao(Db).Read(butler).FileName);
            Assert.Equal("Special.xml", inofficialDao.ReadAll(12).Single().FileName);
            Assert.True(links.DeleteByProjectId(project));
            // Once the project's links are deleted, project number 12 no longer finds the file.
            Assert.Empty(inofficialDao.ReadAll(12));
            Assert.True(new ButlerFilesDao(Db).Delete(butler));
            Assert.Null(new ButlerFilesDao(Db).Read(butler));
        }

        [Fact]
        public void CertificatesAreReadByDownloadId()
        {
            var licence = Guid.NewGuid();
            // The DownloadId is stored with mixed case and a quote.
            Dam.ExecuteNonQuery("INSERT INTO SmartClientCertificates (Id, FileName, CertType, Licence_Id, Certificate, DownloadId) VALUES (@Id, @Name, @Type, @Licence, @Cert, @Download)",
                                new CommandParameter("@Id", Guid.NewGuid()), new CommandParameter("@Name", "app.p12"), new CommandParameter("@Type", (int)CertType.App),
                                new CommandParameter("@Licence", licence), new CommandParameter("@Cert", new byte[] { 4, 5 }), new CommandParameter("@Download", "Ab'C-1"));
            var dao = new SmartClientCertificatesDao(Db);

            // The lookup ignores case: "ab'c-1" finds "Ab'C-1".
            var cert = dao.ReadByDownloadId("ab'c-1");

            Assert.Equal(CertType.App, cert.CertType);
            Assert.Equal(licence, cert.LicenceId);
            Assert.Equal(new byte[] { 4, 5 }, cert.Certificate);
            Assert.Single(dao.ReadAll());
            Assert.Null(dao.ReadByDownloadId("other"));
            // Only the exact id finds the certificate.
            Assert.Null(dao.ReadByDownloadId("ab'c%"));
        }

        [Fact]
        public void DataAccessManagerRunsStatementsScalarsAndReaders()
        {
            var id = AddProject(3);

            // ExecuteNonQuery returns the number of affected rows, here 1.
            Assert.Equal(1, Dam.ExecuteNonQuery("UPDATE Projects SET Project_Number = @No WHERE Id = @Id", new List<CommandParameter> { new CommandParameter("@No", 4), new CommandParameter("@Id", id) }));
            // SQLite integers come back as long, so 4L is expected. A query that matches no row
            // gives null.
            Assert.Equal(4L, Dam.ExecuteScalar("SELECT Project_Number FROM Projects WHERE Id = @Id", new CommandParameter("@Id", id)));
            Assert.Null(Dam.ExecuteScalar("SELECT Project_Number FROM Projects WHERE Project_Number = @No", new CommandParameter("@No", 99)));
            using (IDataReader reader = Dam.ExecuteReader("SELECT Id AS ID, Project_Number FROM Projects"))
            {
                Assert.True(reader.Read());
                // Reader columns are found without regard to case: "id" and "PROJECT_NUMBER" find
                // ID and Project_Number.
                Assert.Equal(id, MBConversion.VarToGuid(reader["id"]));
                Assert.Equal(4, MBConversion.VarToInt(reader["PROJECT_NUMBER"]));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void DoInTransactionCommitsOrRollsBack()
        {
            var insert = "INSERT INTO Projects (Id, Project_Number) VALUES (@Id, @No)";
            // The first transaction completes, so its row is committed.
            Dam.DoInTransaction((conn, trans) => Dam.ExecuteNonQuery(trans, insert, new CommandParameter("@Id", Guid.NewGuid()), new CommandParameter("@No", 1)));

            // The second transaction throws inside the delegate. DoInTransaction rolls the insert
            // back and rethrows the same exception, so the table keeps one row.
            var error = Assert.Throws<InvalidOperationException>(() => Dam.DoInTransaction((conn, trans) =>
            {
                Dam.ExecuteNonQuery(conn, trans, insert, new CommandParameter("@Id", Guid.NewGuid()), new CommandParameter("@No", 2));
                throw new InvalidOperationException("stop");
            }));

            Assert.Equal("stop", error.Message);
            Assert.Equal(1L, Dam.ExecuteScalar("SELECT COUNT(*) FROM Projects"));
        }

        [Fact]
        public void MBConversionConvertsAndFormats()
        {
            var culture = CultureInfo.CurrentCulture;
            // The formats depend on the current culture, so en-US is set for these checks and
            // restored in finally.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal("1,234.50", MBConversion.FormatNumber(1234.5, 2));
                Assert.Equal("2.35", MBConversion.FormatNumber(2.345, 2, true));
                Assert.Equal("3/5/2024 09:07:03", MBConversion.FormatDateTimeWithSeconds(new DateTime(2024, 3, 5, 9, 7, 3)));
                // 5 March 2024 falls in calendar week 10.
                Assert.Equal(10, MBConversion.GetCalendarWeek(new DateTime(2024, 3, 5)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(42, MBConversion.VarToInt(42L));
            Assert.True(MBConversion.VarToBool("TRUE"));
            Assert.False(MBConversion.VarToBool(-1));
            Assert.Equal(new Version(2, 5, 0, 0), MBConversion.GetFullVersion(new Version(2, 5)));
            // The SQL Server text keeps date parts unpadded and adds milliseconds, so 4 ms becomes
            // ".004".
            Assert.Equal("CONVERT (DATETIME, '2024-3-5 9:7:3.004', 121)", MBConversion.SQLDateTimeStringSQLSVR(new DateTime(2024, 3, 5, 9, 7, 3, 4)));
        }

        [Fact]
        public void SetupIsZippedAndUnzippedAsXml()
        {
            var xml = MBConversion.XDocumentToByteArray(new XDocument(new XElement("variableOutput", new XElement("output", "1"))));

            // Both TryZipToSetup and ZipToSetup must return the exact bytes that went in.
            var zip = MBConversion.SetupToZip(xml);

            Assert.True(MBConversion.TryZipToSetup(zip, out var setup));
            Assert.Equal(xml, setup);
            Assert.Equal("variableOutput", MBConversion.ByteArrayToXDocument(MBConversion.ZipToSetup(zip)).Root.Name.LocalName);
            // XDocumentToByteArray writes an XML declaration with utf-8 encoding.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", Encoding.UTF8.GetString(xml));
        }

        [Fact]
        public void MBFunctionsCompareAliasesSetupsAndWoodAmounts()
        {
            var doc1 = Encoding.UTF8.GetBytes("<variableOutput><header>1</header><output><v>5</v></output></variableOutput>");
            var doc2 = Encoding.UTF8.GetBytes("<variableOutput><header>1</header><output><v>6</v></output></variableOutput>");

            // Short aliases are trimmed and joined with ", ". The comparison ignores both case and
            // order.
            Assert.Equal("A1, B2, C3", MBFunctions.FormatKilnShortAliases("A1 ,B2,  C3"));
            Assert.True(MBFunctions.KilnShortAliasesAreEqual("a1,b2", "B2, A1"));
            // The result, 60, is compared to 10 decimal places.
            Assert.Equal(60, MBFunctions.GetNettoWoodAmount(100, 40, 20, 90), 10);
            Assert.False(MBFunctions.SetupVariablesAreEqual(doc1, doc2));
            // doc1 and doc2 differ only in the output value, 5 against 6, so they are unequal.
            // This one differs only in the header, 1 against 3, and counts as equal, so the header
            // is left out of the comparison.
            Assert.True(new Setup(doc1, "K1", Guid.Empty, default(SetupType)).SetupVariablesAreEqual(
                                Encoding.UTF8.GetBytes("<variableOutput><header>3</header><output><v>5</v></output></variableOutput>")));
        }

        [Fact]
        public void SerialNumbersHaveTheirForm()
        {
            var adapter = ManagementAdapter.GetInstance();

            // A serial is 13 characters from 0-9 and A-V. 0 and 1 << 20 (1048576) both give an
            // empty string.
            Assert.Matches("^[0-9A-V]{13}$", adapter.GetSerialNo(42));
            Assert.NotEqual(adapter.GetSerialNo(42), adapter.GetSerialNo(43));
            Assert.Equal(string.Empty, adapter.GetSerialNo(0));
            Assert.Equal(string.Empty, adapter.GetSerialNo(1 << 20));
        }

        [Fact]
        public void TimeLimitsMapDaysAndPositions()
        {
            var limits = TimeLimitsManagement.GetInstance();

            // 365 days maps to OneYear, which sits at position 5. A value with no position gives
            // -1.
            Assert.Equal(TimeLimits.OneYear, ManagementAdapter.GetInstance().GetTimelimitForDayCount(365));
            Assert.Equal(5, limits.GetPosition(TimeLimits.OneYear));
            Assert.Equal(TimeLimits.OneYear, limits.FromPosition(5));
            Assert.Equal(30, limits.GetDays(TimeLimits.ThirtyDays));
            Assert.Equal(-1, limits.GetPosition((TimeLimits)1));
        }

        [Fact]
        public void MonitoringGivesColoursAndTexts()
        {
            var state = Helper.GetEventStateColor(MonitoringEventState.WorkedOn);

            // The colour comes both as a Color and as its hex text. FFA500 is red 255, green 165,
            // blue 0.
            Assert.Equal("FFA500", state.Item2);
            Assert.Equal(Color.FromArgb(255, 255, 165, 0).ToArgb(), state.Item1.ToArgb());
            Assert.Equal("267F00", Helper.GetEventTypeColor(MonitoringEventType.ErrorInactive).Item2);
            Assert.Equal("Gegangen quittiert", Helper.GetEventStateText(MonitoringEventState.ClearedAcknowledged));
            Assert.Equal("PROBLEM", Helper.GetEventTypeText(MonitoringEventType.Error));
            // GetEventText reads the JSON default text and fills {0} and {1} from the parameters'
            // default texts in order.
            Assert.Equal("Kiln K1 at 80 %", Helper.GetEventText("{\"DefaultText\":\"Kiln {0} at {1} %\",\"Parameters\":[{\"DefaultText\":\"K1\"},{\"DefaultText\":\"80\"}]}"));
        }
    }
}
