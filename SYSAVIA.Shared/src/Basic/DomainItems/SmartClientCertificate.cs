using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Class represents SmartClientCertificate. SmartClientCertificate is a container for SmartCertificates
    /// </summary>
    public class SmartClientCertificate
    {
        #region Public properties

        /// <summary>
        /// Holds the raw certificate bytes, in the format given by CertType.
        /// </summary>
        public byte[] Certificate { get; set; }

        /// <summary>
        /// Certificate-Id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the licenceid from the licence table.
        /// </summary>
        public Guid LicenceId { get; set; }

        /// <summary>
        /// Gets or sets the type of the certificate.
        /// </summary>
        public CertType CertType { get; set; }

        /// <summary>
        /// Holds the file name that goes with the certificate bytes.
        /// </summary>
        public string FileName { get; set; }

        #endregion
    }
}
