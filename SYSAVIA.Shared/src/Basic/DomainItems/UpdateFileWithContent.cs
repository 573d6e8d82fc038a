namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents the UpdateFile with content.
    /// </summary>
    /// <seealso cref="SYSAVIA.Shared.Basic.DomainItems.UpdateFile"/>
    public class UpdateFileWithContent : UpdateFile
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        public byte[] File { get; set; }

        #endregion
    }
}
