/*
 * Describes one installation: its identifier, machine name, CPU count and OS version, plus the
 * PLCs it configures, each holding its own kilns.
 */
using System.Collections.Generic;

namespace SYSAVIA.Shared.Basic.DomainItems.ET
{
    public class SystemConfig
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemConfig"/> class.
        /// </summary>
        public SystemConfig()
        {
            // PlcConfigs has only a getter, so this list exists from construction on and callers
            // fill it rather than replace it.
            this.PlcConfigs = new List<PlcConfig>();
        }

        #endregion

        #region Public properties

        public string InstallationId { get; set; }

        public string MachineName { get; set; }

        public int NumberOfCPUs { get; set; }

        public string OSVersion { get; set; }

        public List<PlcConfig> PlcConfigs
        {
            get;
        }

        #endregion
    }
}
