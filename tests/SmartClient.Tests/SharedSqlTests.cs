/*
 * These tests run against the database that SharedDatabaseTests exposes as Db. Each test builds
 * its own DAO and uses new Guids. They check that KilnAlarms upserts are matched on Id when given
 * a KilnAlarms object and on KilnId when given a KilnAlarmsIn. They also check that Delete reports
 * whether a row was removed, and that missing values come back as null or fixed defaults through
 * MBConversion. The last test checks that the licence classes refuse a random activation code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core.Logging;
using SYSAVIA.Shared.Basic.DataAccess;
using SYSAVIA.Shared.Basic.DomainItems;
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;
using SYSAVIA.Shared.LicenceManagement.BusinessLogic;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The rules and error paths the shared library's jobs rest on: upsert keys, row counts, NULL
    /// handling and refused licence input.
    /// </summary>
    public class SharedSqlTests : SharedDatabaseTests
    {
        /// <summary>
        /// The second call has the same Id, so it only updates the alias. The third call has a new
        /// Id and the same KilnId, so it adds a second row for the kiln, and the count for that
        /// kiln is 2.
        /// </summary>
        [Fact]
        public void KilnAlarmsUpsertKeyedOnIdAddsARowForAnotherId()
        {
            var dao = new KilnAlarmsDao(Db);
            var project = Guid.NewGuid();
            var kiln = Guid.NewGuid();
            var first = new KilnAlarms { Id = Guid.NewGuid(), KilnId = kiln, KilnAlias = "K1", Alarms = new List<Alarm> { NewAlarm("a") } };

            dao.CreateOrUpdate(project, first);
            first.KilnAlias = "K1 new";
            dao.CreateOrUpdate(project, first);
            dao.CreateOrUpdate(project, new KilnAlarms { Id = Guid.NewGuid(), KilnId = kiln, KilnAlias = "K1", Alarms = new List<Alarm>() });

            Assert.Equal("K1 new", dao.Read(first.Id).KilnAlias);
            Assert.Equal(2, dao.ReadByProjectId(project).Count(a => a.KilnId == kiln));
        }

        [Fact]
        public void KilnAlarmsUpsertKeyedOnKilnIdKeepsTheRow()
        {
            var dao = new KilnAlarmsDao(Db);
            var kiln = Guid.NewGuid();

            // KilnAlarmsIn carries no Id. The second upsert for the same KilnId keeps the row's Id
            // and replaces the alarm list, turning "a" into "b","c" rather than appending to it.
            dao.CreateOrUpdate(Guid.NewGuid(), new KilnAlarmsIn { KilnId = kiln, KilnAlias = "K2", Alarms = new List<Alarm> { NewAlarm("a") } });
            var id = dao.ReadByKilnId(kiln).Id;
            dao.CreateOrUpdate(Guid.NewGuid(), new KilnAlarmsIn { KilnId = kiln, KilnAlias = "K2", Alarms = new List<Alarm> { NewAlarm("b"), NewAlarm("c") } });

            var read = dao.ReadByKilnId(kiln);
            Assert.Equal(id, read.Id);
            Assert.Equal(new[] { "b", "c" }, read.Alarms.Select(a => a.AlarmText));
        }

        [Fact]
        public void DeleteTellsWhetherARowWentAway()
        {
            var dao = new SystemAlarmsDao(Db);
            var project = Guid.NewGuid();
            dao.CreateOrUpdate(project, new SystemAlarmsIn { Alarms = new List<Alarm>() });

            // The first Delete removes the row created above and returns true. The second finds
            // nothing and returns false, as does deleting an unknown kiln id.
            Assert.True(dao.Delete(project));
            Assert.False(dao.Delete(project));
            Assert.False(new KilnAlarmsDao(Db).DeleteByKilnId(Guid.NewGuid()));
        }

        [Fact]
        public void NullsTravelAsDBNullAndComeBackAsNull()
        {
            var dao = new UpdateFilesDao(Db);
            // Uploader and UpdateVersion are left unset and the timestamp is DateTime.MinValue,
            // and all three are expected to read back as null.
            var file = new UpdateFileWithContent { Id = Guid.NewGuid(), FileName = "NoMeta.zip", UploadTimeStamp = DateTime.MinValue, File = new byte[0] };

            dao.CreateOrUpdate(file);

            var read = dao.Read(file.Id);
            Assert.Null(read.UploadTimeStamp);
            Assert.Null(read.Uploader);
            Assert.Null(read.UpdateVersion);
            // An empty string goes out as DBNull. DBNull comes back as null for int and bool and
            // as Guid.Empty for a Guid, and unparsable date text becomes DateTime.MinValue.
            Assert.Equal(DBNull.Value, MBConversion.StrToDBStr(""));
            Assert.Null(MBConversion.DBIntToInt(DBNull.Value));
            Assert.Null(MBConversion.DBBoolToBool(DBNull.Value));
            Assert.Equal(Guid.Empty, MBConversion.VarToGuid(DBNull.Value));
            Assert.Equal(DateTime.MinValue, MBConversion.VarToDate("not a date"));
        }

        [Fact]
        public void RandomActivationCodeIsRefused()
        {
            var adapter = ManagementAdapter.GetInstance();
            // The seed 7 makes the 26-character code the same on every run, drawn from a 32-symbol
            // alphabet.
            var random = new Random(7);
            var code = new string(Enumerable.Range(0, 26).Select(i => "0123456789ABCDEFGHIJKLMNOPQRSTUV"[random.Next(32)]).ToArray());

            Assert.False(adapter.IsValidActivationCode(adapter.GetSerialNo(42), code, NullLogger.Instance));
            // Decode of this code throws ArgumentNullException rather than returning a result, and
            // Encode on an ActivationKey with nothing set throws InvalidOperationException.
            Assert.Throws<ArgumentNullException>(() => new ActivationCode(new TripleDESCrypt(), NullLogger.Instance).Decode(code));
            Assert.False(ActivationKey.KeyIsEmergencyKey(code, new TripleDESCrypt()));
            Assert.Throws<InvalidOperationException>(() => new ActivationKey(new TripleDESCrypt(), NullLogger.Instance).Encode());
        }
    }
}
