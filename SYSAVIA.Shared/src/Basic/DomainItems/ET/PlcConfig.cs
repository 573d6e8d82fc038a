/*
 * Describes one PLC by its identifier, aliases, IP address, type, template version and
 * manufacturer, and holds the kilns it serves. SystemConfig keeps a list of these.
 */
using System;
using System.Collections.Generic;

namespace SYSAVIA.Shared.Basic.DomainItems.ET
{
    public class PlcConfig
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PlcConfig"/> class.
        /// </summary>
        public PlcConfig()
        {
            // KilnConfigs has only a getter, so this list is created once and never replaced.
            // Callers add kilns to it and can rely on it never being null.
            this.KilnConfigs = new List<KilnConfig>();
        }

        #endregion

        #region Public properties

        public string Alias { get; set; }

        public string FCManufacturer { get; set; }

        public Guid Id { get; set; }

        public string IpAddress { get; set; }

        public List<KilnConfig> KilnConfigs
        {
            get;
        }

        public string ShortAlias { get; set; }

        public string TemplateVersion { get; set; }

        public string Type { get; set; }

        #endregion
    }
}
