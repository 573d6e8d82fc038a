using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Drying prepared on the server that a kiln can be started with.
    /// </summary>
    public class PlannedDrying
    {
        #region Public Properties

        public ChargeInfo ChargeInfo { get; private set; }

        public string Description { get; private set; }

        public string DryingProgramName { get; private set; }

        public Guid Id { get; private set; }

        /// <summary>
        /// Name of the kiln the drying is planned for; empty when the kiln is unknown.
        /// </summary>
        public string KilnAlias { get; private set; }

        public Guid KilnId { get; private set; }

        #endregion

        #region Public Constructors

        public PlannedDrying(Guid id, Guid kilnId, string kilnName, string description, string dryingProgramName, ChargeInfo chargeInfo)
        {
            Id = id;
            KilnId = kilnId;
            KilnAlias = kilnName;
            Description = description;
            DryingProgramName = dryingProgramName;
            ChargeInfo = chargeInfo;
        }

        #endregion
    }
}
