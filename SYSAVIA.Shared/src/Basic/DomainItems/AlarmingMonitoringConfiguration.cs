/*
 * Pairs a configuration identifier with the identifiers of its active alarms. The list stays null
 * until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class AlarmingMonitoringConfiguration
    {
        #region Public properties

        public List<Guid> ActiveAlarmIds { get; set; }

        public Guid Id { get; set; }

        #endregion
    }
}
