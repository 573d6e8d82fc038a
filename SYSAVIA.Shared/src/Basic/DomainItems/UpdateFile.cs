using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents the UpdateFile. UpdateFile is the smallest item that will be used together with Licence and Kilns.
    /// </summary>
    /// <seealso cref="SYSAVIA.Shared.Basic.DomainItems.UpdateFileWithContent"/>
    public class UpdateFile
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the butler file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the ButlerFile identifier.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the update version.
        /// </summary>
        public Version UpdateVersion { get; set; }

        /// <summary>
        /// Gets or sets the uploader.
        /// </summary>
        public string Uploader { get; set; }

        /// <summary>
        /// Gets or sets the upload timestamp.
        /// </summary>
        public DateTime? UploadTimeStamp { get; set; }

        #endregion
    }
}
