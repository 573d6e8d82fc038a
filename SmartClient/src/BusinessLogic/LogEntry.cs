using System;
using SQLite;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// One entry of the app log, a row of the table LogEntry in the logs database.
    /// </summary>
    public class LogEntry
    {
        #region Public Properties

        public LogEntryType EntryType { get; set; }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int LogType { get; set; }

        public string Text { get; set; }

        public DateTime TimeStamp { get; set; }

        #endregion
    }
}
