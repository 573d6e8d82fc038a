/*
 * Keeps application settings in a one-row SQLite table and log entries in a separate SQLite
 * database, each opened through Helper.GetPersonalFolderFile. Property getters read from a cached
 * Options row, while setters re-read the stored row, change one field, write it back and replace
 * the cache. Each connection comes from getOpenConnection, which creates tables and fills defaults
 * the first time a database is opened in the process. Logging keeps the log database short by
 * pruning it to the newest entries after every tenth insert. The class is reached through a lazily
 * created process-wide instance held by the generic Singleton class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using SQLite;
namespace SmartClient.BusinessLogic
{
    [UsedImplicitly]
    public class SettingsManager : ISingleton, ISettingsManager
    {
        #region public

        /// <summary>
        /// Like the other option properties, reading uses the cached row, and each write opens a
        /// connection, reloads the whole row, sets one field and updates the row.
        /// </summary>
        public string AutoLoginPassword
        {
            get => getOption(o => o.AutoLoginPassword);
            set { updateOptions(o => o.AutoLoginPassword = value); }
        }

        public string AutoLoginUserName
        {
            get => getOption(o => o.AutoLoginUserName);
            set { updateOptions(o => o.AutoLoginUserName = value); }
        }

        public int ConnectionTimeout
        {
            get => getOption(o => o.ConnectionTimeout);
            set { updateOptions(o => o.ConnectionTimeout = value); }
        }

        /// <summary>
        /// The enum is stored as an int, and the cast back does not check it, so an out-of-range
        /// stored number becomes an undefined enum value.
        /// </summary>
        public DryingTimeForecastShowType DryingTimeForecastShowType
        {
            get => (DryingTimeForecastShowType)getOption(o => o.DryingTimeForecastShowType);
            set { updateOptions(o => o.DryingTimeForecastShowType = (int)value); }
        }

        /// <summary>
        /// The constructor is private, so this is the only way to get the object, and it is built
        /// on first access.
        /// </summary>
        public static SettingsManager Instance => Singleton<SettingsManager>.GetInstance(() => new SettingsManager());

        public bool IsDemo
        {
            get => getOption(o => o.IsDemo);
            set { updateOptions(o => o.IsDemo = value); }
        }

        public string LanguageIsoCode
        {
            get => getOption(o => o.LanguageIsoCode);
            set { updateOptions(o => o.LanguageIsoCode = value); }
        }

        public ProcessDurationShowType ProcessDurationShowType
        {
            get => (ProcessDurationShowType)getOption(o => o.ProcessDurationShowType);
            set { updateOptions(o => o.ProcessDurationShowType = (int)value); }
        }

        /// <summary>
        /// Only the log database is cleared; settings are unaffected.
        /// </summary>
        public void ClearLog()
        {
            // Rows are removed without pruning or recreating the table; the using block disposes
            // the connection.
            using (var connection = getOpenConnection(Database.Logs))
                connection.Execute("DELETE FROM LogEntry");
        }

        /// <summary>
        /// With no start time every entry is returned; otherwise only entries stamped at or after
        /// it. The query requests no ordering.
        /// </summary>
        public List<LogEntry> GetLogEntries(DateTime? from = null)
        {
            using (var connection = getOpenConnection(Database.Logs))
            {
                var query = connection.Table<LogEntry>();

                if (from != null)
                    return query.Where(logEntry => logEntry.TimeStamp >= from.Value).ToList();

                return query.ToList();
            }
        }

        /// <summary>
        /// Only Error and Information entries are written, and other types are dropped silently.
        /// The lock serialises the counter, the insert and the pruning. Any exception is swallowed,
        /// so logging never throws to the caller.
        /// </summary>
        public void LogNow(LogEntryType type, string text)
        {
            try
            {
                lock (logLocker)
                {
                    if (type == LogEntryType.Error || type == LogEntryType.Information)
                    {
                        using (var connection = getOpenConnection(Database.Logs))
                        {
                            // The counter lives only in memory, so it restarts at zero with each
                            // process. Pruning also runs once when the log database is first
                            // opened. With an interval of 10, the 10th, 20th and 30th calls each
                            // prune.
                            countLogEntriesSinceLastCleanup++;
                            connection.Insert(
                                new LogEntry { EntryType = type, LogType = 1, Text = text, TimeStamp = DateTime.Now });
                            if (countLogEntriesSinceLastCleanup >= CLEAN_LOG_DB_INTERVAL_ENTRIES)
                            {
                                cleanLogsDatabase(connection);
                                countLogEntriesSinceLastCleanup = 0;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Concatenation calls the exception's ToString, so the message, inner exceptions and stack
        /// trace all end up in the text.
        /// </summary>
        public void LogNow(LogEntryType type, string text, Exception ex)
        { LogNow(type, text + " Err=" + ex); }

        public void LogUnhandledException(Exception ex)
        {
            if (ex == null)
                LogNow(LogEntryType.Error, "Unhandled Exception");
            else
                LogNow(LogEntryType.Error, "Unhandled Exception", ex);
        }

        public void LogUnobservedTaskException(Exception ex)
        {
            if (ex == null)
                LogNow(LogEntryType.Error, "Unobserved Task Exception");
            else
                LogNow(LogEntryType.Error, "Unobserved Task Exception", ex);
        }

        public int RefreshIntervall
        {
            get => getOption(o => o.RefreshIntervall);
            set
            {
                // A zero or negative value is ignored, and the stored value stays unchanged. The
                // same holds for the other interval setters below.
                if (value > 0) updateOptions(o => o.RefreshIntervall = value);
            }
        }

        public string Server
        {
            get => getOption(o => o.Server);
            set { updateOptions(o => o.Server = value); }
        }

        public int SystemAlarmsIntervall
        {
            get => getOption(o => o.SystemAlarmsIntervall);
            set
            {
                if (value > 0) updateOptions(o => o.SystemAlarmsIntervall = value);
            }
        }

        public int TrendDuration
        {
            get => getOption(o => o.TrendDuration);
            set
            {
                if (value > 0) updateOptions(o => o.TrendDuration = value);
            }
        }

        public List<int> TrendIdsToDisplayInGraphic
        {
            get
            {
                // Ids are stored as one comma-separated string. Setting an empty list stores an
                // empty string, which reads back as the default list rather than as empty.
                var storedIds = getOption(o => o.TrendIdsToDisplayInGraphic);

                if (string.IsNullOrEmpty(storedIds))
                    return Helper.GetAllTrendIds().Except(Enumerable.Range(24, 33)).ToList();

                return storedIds.Split(',').Select(Helper.VarToInt).ToList();
            }

            set { updateOptions(o => o.TrendIdsToDisplayInGraphic = string.Join(",", value)); }
        }

        public List<int> TrendIdsToDisplayInTable
        {
            get
            {
                var storedIds = getOption(o => o.TrendIdsToDisplayInTable);

                // The default keeps ids 1 and 7, but only if they appear among all trend ids.
                if (string.IsNullOrEmpty(storedIds)) return Helper.GetAllTrendIds().Where(id => id == 1 || id == 7).ToList();

                return storedIds.Split(',').Select(Helper.VarToInt).ToList();
            }

            set { updateOptions(o => o.TrendIdsToDisplayInTable = string.Join(",", value)); }
        }

        public bool UseAutoLogin
        {
            get => getOption(o => o.UseAutoLogin);
            set { updateOptions(o => o.UseAutoLogin = value); }
        }

        public LabelAndValueTableSortOrder WoodMoistureTableSortOrder
        {
            get => (LabelAndValueTableSortOrder)getOption(o => o.WoodMoistureTableSortOrder);
            set { updateOptions(o => o.WoodMoistureTableSortOrder = (int)value); }
        }

        public LabelAndValueTableSortOrder WoodTempTableSortOrder
        {
            get => (LabelAndValueTableSortOrder)getOption(o => o.WoodTempTableSortOrder);
            set { updateOptions(o => o.WoodTempTableSortOrder = (int)value); }
        }

        #endregion

        #region private

        /// <summary>
        /// After this many logged entries, the log database is pruned again.
        /// </summary>
        private const int CLEAN_LOG_DB_INTERVAL_ENTRIES = 10;

        /// <summary>
        /// Pruning keeps this many of the newest entries by timestamp.
        /// </summary>
        private const int MAX_LOG_ENTRIES = 100;

        private readonly object cachedOptionsLocker;

        private readonly object initLocker;

        private readonly object logLocker;

        /// <summary>
        /// This is a per-database flag that records whether table creation and default filling have
        /// finished in this process.
        /// </summary>
        private readonly ConcurrentDictionary<Database, bool> updateDone;

        /// <summary>
        /// It stays null until the first read or write of an option fills it.
        /// </summary>
        private Options cachedOptions;

        private int countLogEntriesSinceLastCleanup;

        private SettingsManager()
        {
            initLocker = new object();
            logLocker = new object();
            updateDone = new ConcurrentDictionary<Database, bool>();
            cachedOptionsLocker = new object();
        }

        /// <summary>
        /// The nested query finds the 100 newest timestamps, takes the oldest of them as a cutoff,
        /// and deletes rows older than it. With 130 rows, the 30 oldest are deleted. Rows tied with
        /// the cutoff survive, so more than 100 can remain. With 100 rows or fewer, nothing older
        /// than the cutoff exists. With no rows, the cutoff is NULL and the comparison deletes
        /// nothing.
        /// </summary>
        private void cleanLogsDatabase(SQLiteConnection connection)
        {
            var keepWhat = string.Format("SELECT TimeStamp FROM LogEntry ORDER BY TimeStamp DESC LIMIT {0}",
                                         MAX_LOG_ENTRIES);
            var deleteUntil = string.Format("SELECT TimeStamp FROM LogEntry WHERE TimeStamp IN ({0}) ORDER BY TimeStamp LIMIT 1",
                                            keepWhat);
            var query = string.Format("DELETE FROM LogEntry WHERE TimeStamp < ({0})", deleteUntil);
            connection.Execute(query);
        }

        private SQLiteConnection getOpenConnection(Database database)
        {
            // The lock serialises first-time set-up, so two threads cannot both create tables or
            // insert the default row. Each call returns a new connection, which the caller must
            // dispose.
            lock (initLocker)
            {
                var connection = new SQLiteConnection(Helper.GetPersonalFolderFile(database), true);
                if (!updateDone.TryGetValue(database, out var done) || !done)
                {
                    if (database == Database.Settings)
                        updateSettingsDatabase(connection);
                    else
                        updateLogsDatabase(connection);

                    // The flag is set only after set-up returns, so if set-up throws, the next
                    // open tries again.
                    updateDone.AddOrUpdate(database, true, (key, oldValue) => true);
                }

                return connection;
            }
        }

        private T getOption<T>(Func<Options, T> optionGetter)
        {
            // The row is read before cachedOptionsLocker is taken: opening the connection takes
            // initLocker, and the first initialisation takes cachedOptionsLocker while holding it.
            var options = cachedOptions ?? getOptions();
            lock (cachedOptionsLocker)
            {
                // When two threads race on an empty cache, both may read the row, but the first
                // one into the lock sets the cache.
                if (cachedOptions == null) cachedOptions = options;
                return optionGetter(cachedOptions);
            }
        }

        private Options getOptions(SQLiteConnection connection = null)
        {
            // A connection opened here is closed again.
            using (var ownConnection = connection == null ? getOpenConnection(Database.Settings) : null)
            {
                // This relies on the row inserted by updateSettingsDatabase, since it takes the
                // first row of a table meant to hold exactly one.
                return (connection ?? ownConnection).Table<Options>().First();
            }
        }

        private void updateLogsDatabase(SQLiteConnection connection)
        {
            connection.CreateTable<LogEntry>();
            // A prune here trims leftovers from earlier runs, whose in-memory counter was lost.
            cleanLogsDatabase(connection);
        }

        private void updateOptions(Action<Options> valueSetter, SQLiteConnection connection = null)
        {
            // During initialisation, the connection being set up is passed in. Opening a new one
            // here would re-enter getOpenConnection before the updateDone flag is set. A
            // connection opened here is closed again.
            using (var ownConnection = connection == null ? getOpenConnection(Database.Settings) : null)
            {
                connection = connection ?? ownConnection;
                // The stored row is reloaded instead of the cache, so fields written by earlier
                // updates on the same connection are kept.
                var options = getOptions(connection);
                valueSetter(options);
                connection.Update(options);
                // Only the cache swap is locked, so getOption never reads a half-assigned
                // reference.
                lock (cachedOptionsLocker)
                {
                    cachedOptions = options;
                }
            }
        }

        /// <summary>
        /// A new database gets one row with UseAutoLogin and IsDemo set. Its numeric fields start
        /// at zero and its language is empty, so every default below is then applied.
        /// </summary>
        private void updateSettingsDatabase(SQLiteConnection connection)
        {
            connection.CreateTable<Options>();

            if (!connection.Table<Options>().Any())
                connection.Insert(new Options { UseAutoLogin = true, IsDemo = true });

            // These checks use this snapshot, but each update reloads the row, so defaults applied
            // one after another do not overwrite each other.
            var options = getOptions(connection);

            // ConnectionTimeout and RefreshIntervall both default to 10 seconds.
            if (options.ConnectionTimeout <= 0)
                updateOptions(newOpt => newOpt.ConnectionTimeout = 10, connection);

            if (options.SystemAlarmsIntervall <= 0)
                updateOptions(newOpt => newOpt.SystemAlarmsIntervall = 60, connection);

            if (options.RefreshIntervall <= 0)
                updateOptions(newOpt => newOpt.RefreshIntervall = 10, connection);

            if (string.IsNullOrEmpty(options.LanguageIsoCode))
                updateOptions(
                              newOpt => newOpt.LanguageIsoCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper(),
                              connection);

            if (options.TrendDuration <= 0)
                updateOptions(newOpt => newOpt.TrendDuration = 3, connection);
        }

        #endregion
    }

    /// <summary>
    /// Each closed type T has its own static instance and lock, so the instance is created once per
    /// type.
    /// </summary>
    public sealed class Singleton<T>
        where T : class, ISingleton
    {
        #region public

        public static T GetInstance(Func<T> create)
        {
            // Double-checked locking: the volatile field lets the unlocked check see a fully built
            // instance, and the second check inside the lock stops a racing thread from creating a
            // second one. If create throws, instance stays null, and the next call tries again.
            if (instance == null)
                lock (instanceLock)
                {
                    if (instance == null) instance = create();
                }

            return instance;
        }

        #endregion

        #region private

        private static readonly object instanceLock = new object();

        private static volatile T instance;

        #endregion
    }
}
