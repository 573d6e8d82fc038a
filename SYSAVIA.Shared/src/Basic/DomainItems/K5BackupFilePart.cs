namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents a part of a file for upload or download
    /// </summary>
    public class K5BackupFilePart
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the Part of the binary file.
        /// </summary>
        public byte[] Bytes { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The first and last flags mark where a chunked file transfer begins and ends. A
        /// single-part file may have both set.
        /// </summary>
        public bool IsFirstPart { get; set; }

        public bool IsLastPart { get; set; }

        #endregion
    }
}
