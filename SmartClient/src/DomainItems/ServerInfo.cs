using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Version and service modules of the plant server.
    /// </summary>
    public class ServerInfo
    {
        #region Public Properties

        /// <summary>
        /// The modules the server offers; names the server sends that are no ModuleIds are left out.
        /// </summary>
        public List<ModuleIds> ServiceModules { get; private set; }

        public string Version { get; private set; }

        #endregion

        #region Public Constructors

        public ServerInfo(string version, List<ModuleIds> serviceModules)
        {
            Version = version;
            ServiceModules = serviceModules;
        }

        /// <summary>
        /// Takes the service modules as the server sends them: the module names separated by commas
        /// or semicolons, e.g. "LogBook,DocumentManagement". Null or blank gives an empty list.
        /// </summary>
        public ServerInfo(string version, string serviceModules)
            : this(version, parseServiceModules(serviceModules))
        {
        }

        #endregion

        #region Private Methods

        private static List<ModuleIds> parseServiceModules(string serviceModules)
        {
            var modules = new List<ModuleIds>();
            if (string.IsNullOrWhiteSpace(serviceModules))
                return modules;
            foreach (string name in serviceModules.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()))
            {
                if (Enum.TryParse(name, true, out ModuleIds module))
                    modules.Add(module);
            }
            return modules;
        }

        #endregion
    }
}
