using System;
using System.Linq;
using SYSAVIA.Shared.Core.BusinessLogic;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// Document holds the raw setup bytes. Equality compares the bytes exactly, and
    /// SetupVariablesAreEqual compares only the variable output.
    /// </summary>
    public class Setup
    {
        #region Construction and Destruction

        public Setup(byte[] document, string kilnAlias, Guid kilnId, SetupType setupType)
        {
            this.Document = document;
            this.KilnAlias = kilnAlias;
            this.KilnId = kilnId;
            this.SetupType = setupType;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// May be zipped or raw. See MBConversion.ZipToSetup.
        /// </summary>
        public byte[] Document { get; set; }

        /// <summary>
        /// Gets or sets the kiln alias.
        /// </summary>
        public string KilnAlias { get; set; }

        /// <summary>
        /// Gets or sets the kiln identifier.
        /// </summary>
        public Guid KilnId { get; set; }

        public SetupType SetupType { get; set; }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Vergleicht ein anderes Setup auf Gleichheit ohne die SetupZeiten zu berücksichtigen
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Setup;

            if (other != null)
            {
                // Equal only if both documents are null or both have identical bytes. After that,
                // alias, kiln id and setup type must also match.
                if (((Document == null) && (other.Document == null)) || ((Document != null) && (other.Document != null))
                                                                     && Document.SequenceEqual(other.Document))
                {
                    if (!Equals(KilnAlias, other.KilnAlias))
                    {
                        return false;
                    }

                    if (!Equals(KilnId, other.KilnId))
                    {
                        return false;
                    }

                    if (!Equals(SetupType, other.SetupType))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // The constant hash keeps equal setups in the same hash bucket whatever their content,
            // at the cost of every setup sharing one bucket.
            return 0;
        }

        /// <summary>
        /// Vergleicht ein anderes Setup nur anhand der Variablen dieses Setups == Variablen werden mit Variablen in SetupValue verglichen.
        /// Andere Inhalte werden nicht berücksichtigt.
        /// </summary>
        ///
        /// <param name="otherDocument">Das andere Setup.</param>
        ///
        /// <returns>Wenn Gleichheit vorhanden ist, wird true zurückgegeben.</returns>
        public bool SetupVariablesAreEqual(byte[] otherDocument)
        {
            // Both documents must be uncompressed XML. Zipped bytes fail to load in
            // ByteArrayToXDocument.
            return MBFunctions.SetupVariablesAreEqual(this.Document, otherDocument);
        }

        /// <summary>
        /// Vergleicht ein anderes Setup nur anhand der Variablen dieses Setups == Variablen werden mit Variablen in SetupValue verglichen.
        /// Andere Inhalte werden nicht berücksichtigt.
        /// </summary>
        ///
        /// <param name="otherSetup">Das andere Setup.</param>
        ///
        /// <returns>Wenn Gleichheit vorhanden ist, wird true zurückgegeben.</returns>
        public bool SetupVariablesAreEqual(Setup otherSetup)
        {
            // Throws if otherSetup is null.
            return this.SetupVariablesAreEqual(otherSetup.Document);
        }

        #endregion
    }
}
