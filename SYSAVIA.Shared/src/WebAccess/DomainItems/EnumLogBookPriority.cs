/*
 * Logbook priorities are exposed as a data contract, with every member marked EnumMember so it can
 * be serialized.
 */
using System.Runtime.Serialization;

namespace SYSAVIA.Shared.WebAccess.DomainItems {
    /// <summary>
    /// Both sides of the exchange must agree on this namespace, and changing it alters the
    /// serialized contract.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/SYSAVIA.Shared.WebAccess.DomainItems")]
    public enum EnumLogBookPriority {
        /// <summary>
        /// Values are implicit: Low is 0 and the default, Normal 1, High 2.
        /// </summary>
        [EnumMember]
        Low,
        [EnumMember]
        Normal,
        [EnumMember]
        High
    }
}
