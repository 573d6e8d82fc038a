/*
 * Holds one snapshot of a kiln's status: drying program, phase and guidance value, durations,
 * final humidity values, energy and power readings, and per-zone climate, ventilation,
 * humidification, heating and dehumidification details, plus an open log-book flag. The
 * constructor fills every property in one call. Clone gives a copy whose nested dehumidification,
 * heating, humidification and three temperature-climate objects are separate instances, so a
 * caller can change that copy's nested values without touching the original.
 */
namespace SmartClient.DomainItems
{
    public class KilnStatusInfo
    {
        #region public properties

        /// <summary>
        /// Nested detail objects like this one may be null; Clone carries a null across instead of
        /// cloning it.
        /// </summary>
        public KilnStateDehumInfo DehumInfo { get; set; }

        public string DryingGuidanceValue { get; set; }

        public string DryingPhase { get; set; }

        public string DryingProgram { get; set; }

        /// <summary>
        /// Energy and power readings are stored as strings, so nothing here parses units or
        /// numbers.
        /// </summary>
        public string ElectricEnergy { get; set; }

        public string ElectricPower { get; set; }

        public string FinalHumidityControlValue { get; set; }

        public string FinishedDate { get; set; }

        /// <summary>
        /// This flag and StatusMainNetPC are the only properties that are not strings or nested
        /// info objects.
        /// </summary>
        public bool HasOpenLogBookEntries { get; set; }

        public KilnStateHeatingInfo HeatingInfo { get; set; }

        public KilnStateHumInfo HumInfo { get; set; }

        public string KilnAlias { get; set; }

        public string NominalFinalHumidityControlValue { get; set; }

        public string ProcessDuration { get; set; }

        public string ProcessDurationHours { get; set; }

        public string RemainingProcessDuration { get; set; }

        public clsEnumsDryingStatusMainNetPC StatusMainNetPC { get; set; }

        /// <summary>
        /// The three climate zones share one type and differ only by which property holds them.
        /// </summary>
        public KilnStateTempClimateInfo TempClimateZone1 { get; set; }

        public KilnStateTempClimateInfo TempClimateZone1003 { get; set; }

        public KilnStateTempClimateInfo TempClimateZoneBooster { get; set; }

        public string ThermicEnergy { get; set; }

        public string ThermicPower { get; set; }

        public KilnStateVntInfo VntInfo { get; set; }

        #endregion public properties

        #region public constructors

        /// <summary>
        /// Arguments are positional and do not follow the property order; the zones come as Zone1,
        /// Booster, then 1003, so swapping two same-typed arguments still compiles but fills the
        /// wrong zone.
        /// </summary>
        public KilnStatusInfo(string dryingGuidanceValue, string dryingProgram, string dryingPhase, string processDurationHours, string processDuration, string remainingProcessDuration, string finishedDate, string finalHumidityControlValue, string nominalFinalHumidityControlValue, string kilnAlias, clsEnumsDryingStatusMainNetPC statusMainNetPC, string electricEnergy, string electricPower, string thermicEnergy, string thermicPower, KilnStateTempClimateInfo tempClimateZone1, KilnStateTempClimateInfo tempClimateZoneBooster, KilnStateTempClimateInfo tempClimateZone1003, KilnStateVntInfo vntInfo, KilnStateHumInfo humInfo, KilnStateHeatingInfo heatingInfo, KilnStateDehumInfo dehumInfo, bool hasOpenLogBookEntries)
        {
            DryingGuidanceValue = dryingGuidanceValue;
            DryingProgram = dryingProgram;
            DryingPhase = dryingPhase;
            ProcessDurationHours = processDurationHours;
            ProcessDuration = processDuration;
            RemainingProcessDuration = remainingProcessDuration;
            FinishedDate = finishedDate;
            FinalHumidityControlValue = finalHumidityControlValue;
            NominalFinalHumidityControlValue = nominalFinalHumidityControlValue;
            KilnAlias = kilnAlias;
            StatusMainNetPC = statusMainNetPC;
            ElectricEnergy = electricEnergy;
            ElectricPower = electricPower;
            ThermicEnergy = thermicEnergy;
            ThermicPower = thermicPower;
            TempClimateZone1 = tempClimateZone1;
            TempClimateZoneBooster = tempClimateZoneBooster;
            TempClimateZone1003 = tempClimateZone1003;
            VntInfo = vntInfo;
            HumInfo = humInfo;
            HeatingInfo = heatingInfo;
            DehumInfo = dehumInfo;
            HasOpenLogBookEntries = hasOpenLogBookEntries;
        }

        #endregion public constructors

        #region public methods

        /// <summary>
        /// Makes a copy that can be edited on its own, as far as the nested objects re-cloned
        /// below.
        /// </summary>
        public KilnStatusInfo Clone()
        {
            // MemberwiseClone copies every field; strings are immutable, so sharing them does not
            // link the two objects.
            KilnStatusInfo result = (KilnStatusInfo) MemberwiseClone();

            // Each nested reference is replaced with its own Clone result, and a null stays null
            // instead of throwing.
            result.DehumInfo = (DehumInfo == null) ? null : DehumInfo.Clone();
            result.HeatingInfo = (HeatingInfo == null) ? null : HeatingInfo.Clone();
            result.HumInfo = (HumInfo == null) ? null : HumInfo.Clone();
            result.TempClimateZone1 = (TempClimateZone1 == null) ? null : TempClimateZone1.Clone();
            result.TempClimateZone1003 = (TempClimateZone1003 == null) ? null : TempClimateZone1003.Clone();
            result.TempClimateZoneBooster = (TempClimateZoneBooster == null) ? null : TempClimateZoneBooster.Clone();

            return result;
        }

        #endregion public methods
    }
}
