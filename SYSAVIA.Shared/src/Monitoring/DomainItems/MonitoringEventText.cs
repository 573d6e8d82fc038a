using System.Collections.Generic;

namespace SYSAVIA.Shared.Monitoring.DomainItems {
    /// <summary>
    /// Portable text of a monitoring event: each "{i}" in DefaultText stands for the DefaultText of Parameters[i].
    /// </summary>
    public class MonitoringEventText {
        /// <summary>Text with the placeholders "{0}", "{1}", ...</summary>
        public string DefaultText { get; set; }

        /// <summary>Texts that replace the placeholders, in order.</summary>
        public List<MonitoringEventText> Parameters { get; set; }
    }
}
