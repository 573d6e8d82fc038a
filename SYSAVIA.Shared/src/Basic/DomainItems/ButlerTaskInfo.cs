using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents ButlerTask.
    /// </summary>
    public class ButlerTaskInfo
    {
        #region Public properties

        /// <summary>
        /// Holds whether a loop of this task is currently running.
        /// </summary>
        public bool IsLoopInProgress { get; set; }

        /// <summary>
        /// Gets or sets the error message from the last run.
        /// </summary>
        public string LastRunErrorText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the last run was executed successfully.
        /// </summary>
        public bool LastRunOk { get; set; }

        /// <summary>
        /// Gets or sets the timestamp from the last run.
        /// </summary>
        public DateTime? LastRunTimeStamp { get; set; }

        /// <summary>
        /// The name identifies which task this status belongs to.
        /// </summary>
        public string TaskName { get; set; }

        #endregion
    }
}
