/*
 * Creates the SQLite tables on first run from the schema script embedded in the library's
 * assembly, then writes one kiln's alarms through KilnAlarmsDao, reads that kiln and its project
 * back, and prints them. Afterwards it prints sample results of the MBConversion and MBFunctions
 * helpers. The schema must exist before the DAO is used, which is why that step comes first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SYSAVIA.Shared.Basic.DataAccess;
using SYSAVIA.Shared.Basic.DomainItems;
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.Core.DataAccess;

namespace SharedExample
{
    /// <summary>
    /// Short example of the shared library: stores a kiln's alarms in a SQLite file through
    /// KilnAlarmsDao, reads them back, and converts a few values with MBConversion/MBFunctions.
    /// Usage: SharedExample.exe [database file (default: beside the program)] [alarm text ...]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no arguments the file lies in the program's base directory.
            var file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shared-example.db3");
            // Every argument after the file is one alarm text, so "a.db3 X Y" stores two alarms.
            var texts = args.Length > 1 ? args.Skip(1).ToList() : new List<string> { "Fan 1 failure", "Door open" };

            // Initial Catalog names the SQLite file; server, user and password are carried along only.
            var connection = new ConnectionParameter("127.0.0.1", file, "example", "");
            // The check only looks at whether the file exists, so an existing file without the
            // tables is used as it is.
            if (!File.Exists(file))
            {
                using (var schema = new StreamReader(typeof(DataAccessManager).Assembly.GetManifestResourceStream("SYSAVIA.Shared.Schema.sql")))
                {
                    new DataAccessManager(connection).ExecuteNonQuery(schema.ReadToEnd());
                }

                Console.WriteLine("Created the tables in " + file);
            }

            // The ids are fixed so that each run addresses the same project and kiln.
            var projectId = new Guid("6f1c2a40-0000-4000-8000-000000000001");
            var kilnId = new Guid("6f1c2a40-0000-4000-8000-0000000000a1");
            var dao = new KilnAlarmsDao(connection);
            dao.CreateOrUpdate(projectId, new KilnAlarmsIn
                                          {
                                              KilnId = kilnId,
                                              KilnAlias = "K1",
                                              Alarms = texts.Select(t => new Alarm { AlarmId = Guid.NewGuid(), AlarmText = t, Category = "Kiln" }).ToList()
                                          });

            var read = dao.ReadByKilnId(kilnId);
            Console.WriteLine($"Kiln {read.KilnAlias} ({read.KilnId}), row {read.Id}: {read.Alarms.Count} alarm(s)");
            foreach (var alarm in read.Alarms)
            {
                Console.WriteLine($"  [{alarm.Category}] {alarm.AlarmText}");
            }

            Console.WriteLine($"Rows of the project: {dao.ReadByProjectId(projectId).Count}");

            // The invariant culture makes the number and date output below look the same on every
            // machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The helper turns text that is no number into 0, so the second call shows that case.
            Console.WriteLine($"VarToInt(\"42\") = {MBConversion.VarToInt("42")}, VarToInt(\"x\") = {MBConversion.VarToInt("x")}");
            Console.WriteLine($"StrToDBStr(\"\") is DBNull: {MBConversion.StrToDBStr("") == DBNull.Value}");
            Console.WriteLine($"FormatNumber(1234.567, 2) = {MBConversion.FormatNumber(1234.567, 2)}");
            Console.WriteLine($"GetFullVersion(2.5) = {MBConversion.GetFullVersion(new Version(2, 5))}");
            Console.WriteLine($"GetCalendarWeek(2024-03-05) = {MBConversion.GetCalendarWeek(new DateTime(2024, 3, 5))}");
            Console.WriteLine($"FormatKilnShortAliases(\"A1 ,B2,  C3\") = {MBFunctions.FormatKilnShortAliases("A1 ,B2,  C3")}");
            Console.WriteLine($"GetNettoWoodAmount(100, 40, 20, 90) = {MBFunctions.GetNettoWoodAmount(100, 40, 20, 90)}");
        }
    }
}
