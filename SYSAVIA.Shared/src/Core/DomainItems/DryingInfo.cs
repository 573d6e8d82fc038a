/*
 * Carries one drying record as plain properties with no logic. The nullable members let a missing
 * reading stay null instead of reading as zero.
 */
using System;

namespace SYSAVIA.Shared.Core.DomainItems
{
    public class DryingInfo
    {
        public int? BA { get; set; }

        public DateTime? DateFinished { get; set; }

        public int? DehumPowerAbs { get; set; }

        public string Dimension { get; set; }

        public int? DL { get; set; }

        public float? ElectricPower { get; set; }

        public int? ElectrPowerSetup { get; set; }

        /// <summary>
        /// Not nullable, unlike FinalMoistureKBO, so an unset value reads as 0 instead of null.
        /// </summary>
        public float FinalMoisture { get; set; }

        public float? FinalMoistureKBO { get; set; }

        public DateTime? FromDate { get; set; }

        public Guid Id { get; set; }

        public float? InitialMoisture { get; set; }

        public string KilnAlias { get; set; }

        public Guid KilnId { get; set; }

        public string KilnTypeName { get; set; }

        public float? PFFreshAirFigure { get; set; }

        public float? PFHeatingFigure { get; set; }

        public float? PFPowerFigure { get; set; }

        public float? PowerClass { get; set; }

        public long? ProcessDuration { get; set; }

        public int? ProcessNumber { get; set; }

        public string ProgramNameLevel2DE { get; set; }

        public bool? ProgramWasModified { get; set; }

        public float? ThermicPower { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// This is a float, while WoodVolumeBrutto further down is a nullable int, so the two
        /// volume figures are not stored alike.
        /// </summary>
        public float Volume { get; set; }

        public string WoodKind { get; set; }

        public string WoodKindDEKBO { get; set; }

        public int? WoodKindNumberKBO { get; set; }

        /// <summary>
        /// Like FinalMoisture and Volume, this is one of the three float members that cannot be
        /// null.
        /// </summary>
        public float WoodThickness { get; set; }

        public float? WoodThicknessKBO { get; set; }

        public int? WoodVolumeBrutto { get; set; }
    }
}
