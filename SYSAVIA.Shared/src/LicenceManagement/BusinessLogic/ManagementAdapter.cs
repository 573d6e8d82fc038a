/*
 * Produces encoded serial numbers for a project id, maps day counts to time limits and checks
 * activation codes against a serial number. Callers reach it through a lazily created shared
 * instance. Serial numbers are encoded with a new TripleDESCrypt and the static key bytes from
 * Toolkit, while activation checks reuse the CryptoModule built in the constructor.
 */
using System;
using SYSAVIA.Shared.Core.BusinessLogic;
using SYSAVIA.Shared.LicenceManagement.DomainItems;
using SYSAVIA.Shared.LicenceManagement.Utility;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    public class ManagementAdapter
    {
        #region Constructors

        public ManagementAdapter ()
        {
            this.CryptoModule = new TripleDESCrypt ();
        }

        #endregion


        #region Public static methods

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static ManagementAdapter GetInstance()
        {
            if( adapter_ == null) {
                adapter_ = new ManagementAdapter ();
            }

            return adapter_;
        }

        #endregion


        #region Public methods

        public string GetSerialNo (int projectId)
        {
            SerialNo serialNo = new SerialNo ();
            serialNo.CustomerId = projectId;

            serialNo.SetCrypto (new TripleDESCrypt ());
            string encoded = serialNo.Encode (Toolkit.StaticKeyBytes);

            // A null result is turned into string.Empty, so callers never receive null.
            if (string.IsNullOrEmpty (encoded))
                return string.Empty;

            return encoded;
        }
        public TimeLimits GetTimelimitForDayCount (int dayCount)
        {
            return TimeLimitsManagement.GetInstance ().FromDayCount (dayCount);
        }
        public bool IsValidActivationCode (string serialNo, string activationCode, ILogger logger)
        {
            ActivationCode activator = new ActivationCode (logger);

            activator.SetCrypto (CryptoModule);
            activator.SerialNo = serialNo;

            // Upper-casing before decoding accepts lower-case input, and a null activationCode
            // throws here.
            return activator.Decode (activationCode.ToUpper());
        }

        #endregion


        #region Public properties

        public CryptBase CryptoModule { get; }
        static ManagementAdapter adapter_;

        #endregion
    }
}
