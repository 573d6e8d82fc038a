using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents ButlerFile. ButlerFile is a container for update file (UpdateFile)
    /// </summary>
    public class ButlerFile
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the butler file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the butler file identifier.
        /// </summary>
        public Guid Id { get; set; }

        #endregion
    }
}
