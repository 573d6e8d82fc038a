/*
 * Pairs a kiln id with a flag saying whether that kiln has a gate lift.
 */
using System;

namespace SYSAVIA.Shared.Core.DomainItems
{
    public class KilnSpecification
    {
        public bool HasGateLift { get; set; }

        public Guid KilnId { get; set; }
    }
}
