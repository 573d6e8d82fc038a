using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class ProjectInofficialUpdateFile
    {
        #region Public properties

        /// <summary>
        /// Holds the link row's own id, separate from the two ids it links.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the inofficial update file identifier.
        /// </summary>
        public Guid InofficialUpdateFileId { get; set; }

        /// <summary>
        /// Gets or sets the project identifier.
        /// </summary>
        public Guid ProjectId { get; set; }

        #endregion
    }
}
