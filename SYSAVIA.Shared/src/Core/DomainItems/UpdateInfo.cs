/*
 * Describes an update by its version, its original file name and whether it is customer specific.
 */
using System;

namespace SYSAVIA.Shared.Core.DomainItems
{
    public class UpdateInfo
    {
        public bool IsCustomerSpecific { get; set; }

        public string OriginalFileName { get; set; }

        public Version Version { get; set; }
    }
}
