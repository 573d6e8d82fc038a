#pragma warning disable 1591

namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateHeatingInfo {
        
        private double? flowTemperature1Field;
        
        private bool flowTemperature1FieldSpecified;
        
        private double? flowTemperature2Field;
        
        private bool flowTemperature2FieldSpecified;
        
        private double? flowTemperature3Field;
        
        private bool flowTemperature3FieldSpecified;
        
        private double? flowTemperatureBoosterField;
        
        private bool flowTemperatureBoosterFieldSpecified;
        
        private int? heating1Field;
        
        private bool heating1FieldSpecified;
        
        private int? heating2Field;
        
        private bool heating2FieldSpecified;
        
        private int? heating3Field;
        
        private bool heating3FieldSpecified;
        
        private int? heatingBoosterField;
        
        private bool heatingBoosterFieldSpecified;
        
        private double? returnTemperature1Field;
        
        private bool returnTemperature1FieldSpecified;
        
        private double? returnTemperature2Field;
        
        private bool returnTemperature2FieldSpecified;
        
        private double? returnTemperature3Field;
        
        private bool returnTemperature3FieldSpecified;
        
        private double? returnTemperatureBoosterField;
        
        private bool returnTemperatureBoosterFieldSpecified;
        
        private string suffix1Field;
        
        private string suffix2Field;
        
        private string suffix3Field;
        
        private string suffixBoosterField;
        
        private double? thermFlowRate1Field;
        
        private bool thermFlowRate1FieldSpecified;
        
        private double? thermFlowRate2Field;
        
        private bool thermFlowRate2FieldSpecified;
        
        private double? thermFlowRate3Field;
        
        private bool thermFlowRate3FieldSpecified;
        
        private double? thermFlowRateBoosterField;
        
        private bool thermFlowRateBoosterFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? FlowTemperature1 {
            get {
                return this.flowTemperature1Field;
            }
            set {
                this.flowTemperature1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowTemperature1Specified {
            get {
                return this.flowTemperature1FieldSpecified;
            }
            set {
                this.flowTemperature1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? FlowTemperature2 {
            get {
                return this.flowTemperature2Field;
            }
            set {
                this.flowTemperature2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowTemperature2Specified {
            get {
                return this.flowTemperature2FieldSpecified;
            }
            set {
                this.flowTemperature2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? FlowTemperature3 {
            get {
                return this.flowTemperature3Field;
            }
            set {
                this.flowTemperature3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowTemperature3Specified {
            get {
                return this.flowTemperature3FieldSpecified;
            }
            set {
                this.flowTemperature3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? FlowTemperatureBooster {
            get {
                return this.flowTemperatureBoosterField;
            }
            set {
                this.flowTemperatureBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowTemperatureBoosterSpecified {
            get {
                return this.flowTemperatureBoosterFieldSpecified;
            }
            set {
                this.flowTemperatureBoosterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? Heating1 {
            get {
                return this.heating1Field;
            }
            set {
                this.heating1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Heating1Specified {
            get {
                return this.heating1FieldSpecified;
            }
            set {
                this.heating1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? Heating2 {
            get {
                return this.heating2Field;
            }
            set {
                this.heating2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Heating2Specified {
            get {
                return this.heating2FieldSpecified;
            }
            set {
                this.heating2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? Heating3 {
            get {
                return this.heating3Field;
            }
            set {
                this.heating3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Heating3Specified {
            get {
                return this.heating3FieldSpecified;
            }
            set {
                this.heating3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? HeatingBooster {
            get {
                return this.heatingBoosterField;
            }
            set {
                this.heatingBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeatingBoosterSpecified {
            get {
                return this.heatingBoosterFieldSpecified;
            }
            set {
                this.heatingBoosterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ReturnTemperature1 {
            get {
                return this.returnTemperature1Field;
            }
            set {
                this.returnTemperature1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTemperature1Specified {
            get {
                return this.returnTemperature1FieldSpecified;
            }
            set {
                this.returnTemperature1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ReturnTemperature2 {
            get {
                return this.returnTemperature2Field;
            }
            set {
                this.returnTemperature2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTemperature2Specified {
            get {
                return this.returnTemperature2FieldSpecified;
            }
            set {
                this.returnTemperature2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ReturnTemperature3 {
            get {
                return this.returnTemperature3Field;
            }
            set {
                this.returnTemperature3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTemperature3Specified {
            get {
                return this.returnTemperature3FieldSpecified;
            }
            set {
                this.returnTemperature3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ReturnTemperatureBooster {
            get {
                return this.returnTemperatureBoosterField;
            }
            set {
                this.returnTemperatureBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTemperatureBoosterSpecified {
            get {
                return this.returnTemperatureBoosterFieldSpecified;
            }
            set {
                this.returnTemperatureBoosterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Suffix1 {
            get {
                return this.suffix1Field;
            }
            set {
                this.suffix1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Suffix2 {
            get {
                return this.suffix2Field;
            }
            set {
                this.suffix2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Suffix3 {
            get {
                return this.suffix3Field;
            }
            set {
                this.suffix3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SuffixBooster {
            get {
                return this.suffixBoosterField;
            }
            set {
                this.suffixBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ThermFlowRate1 {
            get {
                return this.thermFlowRate1Field;
            }
            set {
                this.thermFlowRate1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermFlowRate1Specified {
            get {
                return this.thermFlowRate1FieldSpecified;
            }
            set {
                this.thermFlowRate1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ThermFlowRate2 {
            get {
                return this.thermFlowRate2Field;
            }
            set {
                this.thermFlowRate2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermFlowRate2Specified {
            get {
                return this.thermFlowRate2FieldSpecified;
            }
            set {
                this.thermFlowRate2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ThermFlowRate3 {
            get {
                return this.thermFlowRate3Field;
            }
            set {
                this.thermFlowRate3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermFlowRate3Specified {
            get {
                return this.thermFlowRate3FieldSpecified;
            }
            set {
                this.thermFlowRate3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? ThermFlowRateBooster {
            get {
                return this.thermFlowRateBoosterField;
            }
            set {
                this.thermFlowRateBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermFlowRateBoosterSpecified {
            get {
                return this.thermFlowRateBoosterFieldSpecified;
            }
            set {
                this.thermFlowRateBoosterFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateDehumInfo {
        
        private double? flap1ActField;
        
        private bool flap1ActFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? Flap1Act {
            get {
                return this.flap1ActField;
            }
            set {
                this.flap1ActField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Flap1ActSpecified {
            get {
                return this.flap1ActFieldSpecified;
            }
            set {
                this.flap1ActFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateInfo {
        
        private KilnStateDehumInfo dehumInfoField;
        
        private string dryingGroupField;
        
        private double dryingGuidanceValueField;
        
        private bool dryingGuidanceValueFieldSpecified;
        
        private string dryingIdField;
        
        private string dryingPhaseField;
        
        private string dryingProgramField;
        
        private string dryingSchemeField;
        
        private double? eManEPriorityTotalField;
        
        private bool eManEPriorityTotalFieldSpecified;
        
        private int? eManEVentSpeedActualField;
        
        private bool eManEVentSpeedActualFieldSpecified;
        
        private int? eManEVentSpeedNominalField;
        
        private bool eManEVentSpeedNominalFieldSpecified;
        
        private double? eManTFlapActualField;
        
        private bool eManTFlapActualFieldSpecified;
        
        private double? eManTFlapNominalField;
        
        private bool eManTFlapNominalFieldSpecified;
        
        private bool? eManTReductionAllowedField;
        
        private bool eManTReductionAllowedFieldSpecified;
        
        private int electricEnergyField;
        
        private bool electricEnergyFieldSpecified;
        
        private int electricEnergyMeter1Field;
        
        private bool electricEnergyMeter1FieldSpecified;
        
        private int electricEnergyMeter2Field;
        
        private bool electricEnergyMeter2FieldSpecified;
        
        private double electricPowerField;
        
        private bool electricPowerFieldSpecified;
        
        private double? emcRampField;

        private bool emcRampFieldSpecified;
        
        private double finalHumidityControlValueField;
        
        private bool finalHumidityControlValueFieldSpecified;

        private bool hasOpenLogBookEntriesField;

        private bool hasOpenLogBookEntriesFieldSpecified;

        private KilnStateHeatingInfo heatingInfoField;
        
        private KilnStateHumInfo humInfoField;
        
        private string kilnAliasField;
        
        private string kilnAliasShortField;
        
        private double nominalFinalHumidityControlValueField;
        
        private bool nominalFinalHumidityControlValueFieldSpecified;
        
        private double processDurationHoursField;
        
        private bool processDurationHoursFieldSpecified;
        
        private double? remainingProcessDurationHoursField;
        
        private bool remainingProcessDurationHoursFieldSpecified;
        
        private clsEnumsDryingStatusMainNetPC stateField;
        
        private bool stateFieldSpecified;
        
        private KilnStateTempClimateInfo tempClimateBoosterField;
        
        private KilnStateTempClimateInfo tempClimateZone1Field;
        
        private KilnStateTempClimateInfo tempClimateZone1003Field;
        
        private double tempOutdoorField;
        
        private bool tempOutdoorFieldSpecified;
        
        private double? tempRampField;
        
        private bool tempRampFieldSpecified;
        
        private int thermicEnergyField;
        
        private bool thermicEnergyFieldSpecified;
        
        private int thermicPowerField;
        
        private bool thermicPowerFieldSpecified;
        
        private KilnStateVntInfo vntInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateDehumInfo DehumInfo {
            get {
                return this.dehumInfoField;
            }
            set {
                this.dehumInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DryingGroup {
            get {
                return this.dryingGroupField;
            }
            set {
                this.dryingGroupField = value;
            }
        }
        
        /// <remarks/>
        public double DryingGuidanceValue {
            get {
                return this.dryingGuidanceValueField;
            }
            set {
                this.dryingGuidanceValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingGuidanceValueSpecified {
            get {
                return this.dryingGuidanceValueFieldSpecified;
            }
            set {
                this.dryingGuidanceValueFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string DryingId {
            get {
                return this.dryingIdField;
            }
            set {
                this.dryingIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DryingPhase {
            get {
                return this.dryingPhaseField;
            }
            set {
                this.dryingPhaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DryingProgram {
            get {
                return this.dryingProgramField;
            }
            set {
                this.dryingProgramField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DryingScheme {
            get {
                return this.dryingSchemeField;
            }
            set {
                this.dryingSchemeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? EManEPriorityTotal {
            get {
                return this.eManEPriorityTotalField;
            }
            set {
                this.eManEPriorityTotalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManEPriorityTotalSpecified {
            get {
                return this.eManEPriorityTotalFieldSpecified;
            }
            set {
                this.eManEPriorityTotalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? EManEVentSpeedActual {
            get {
                return this.eManEVentSpeedActualField;
            }
            set {
                this.eManEVentSpeedActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManEVentSpeedActualSpecified {
            get {
                return this.eManEVentSpeedActualFieldSpecified;
            }
            set {
                this.eManEVentSpeedActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? EManEVentSpeedNominal {
            get {
                return this.eManEVentSpeedNominalField;
            }
            set {
                this.eManEVentSpeedNominalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManEVentSpeedNominalSpecified {
            get {
                return this.eManEVentSpeedNominalFieldSpecified;
            }
            set {
                this.eManEVentSpeedNominalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? EManTFlapActual {
            get {
                return this.eManTFlapActualField;
            }
            set {
                this.eManTFlapActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManTFlapActualSpecified {
            get {
                return this.eManTFlapActualFieldSpecified;
            }
            set {
                this.eManTFlapActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? EManTFlapNominal {
            get {
                return this.eManTFlapNominalField;
            }
            set {
                this.eManTFlapNominalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManTFlapNominalSpecified {
            get {
                return this.eManTFlapNominalFieldSpecified;
            }
            set {
                this.eManTFlapNominalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? EManTReductionAllowed {
            get {
                return this.eManTReductionAllowedField;
            }
            set {
                this.eManTReductionAllowedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EManTReductionAllowedSpecified {
            get {
                return this.eManTReductionAllowedFieldSpecified;
            }
            set {
                this.eManTReductionAllowedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ElectricEnergy {
            get {
                return this.electricEnergyField;
            }
            set {
                this.electricEnergyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElectricEnergySpecified {
            get {
                return this.electricEnergyFieldSpecified;
            }
            set {
                this.electricEnergyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ElectricEnergyMeter1 {
            get {
                return this.electricEnergyMeter1Field;
            }
            set {
                this.electricEnergyMeter1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElectricEnergyMeter1Specified {
            get {
                return this.electricEnergyMeter1FieldSpecified;
            }
            set {
                this.electricEnergyMeter1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ElectricEnergyMeter2 {
            get {
                return this.electricEnergyMeter2Field;
            }
            set {
                this.electricEnergyMeter2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElectricEnergyMeter2Specified {
            get {
                return this.electricEnergyMeter2FieldSpecified;
            }
            set {
                this.electricEnergyMeter2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double ElectricPower {
            get {
                return this.electricPowerField;
            }
            set {
                this.electricPowerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElectricPowerSpecified {
            get {
                return this.electricPowerFieldSpecified;
            }
            set {
                this.electricPowerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? EmcRamp {
            get {
                return this.emcRampField;
            }
            set {
                this.emcRampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmcRampSpecified {
            get {
                return this.emcRampFieldSpecified;
            }
            set {
                this.emcRampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double FinalHumidityControlValue {
            get {
                return this.finalHumidityControlValueField;
            }
            set {
                this.finalHumidityControlValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinalHumidityControlValueSpecified {
            get {
                return this.finalHumidityControlValueFieldSpecified;
            }
            set {
                this.finalHumidityControlValueFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool HasOpenLogBookEntries {
            get {
                return this.hasOpenLogBookEntriesField;
            }
            set {
                this.hasOpenLogBookEntriesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasOpenLogBookEntriesSpecified {
            get {
                return this.hasOpenLogBookEntriesFieldSpecified;
            }
            set {
                this.hasOpenLogBookEntriesFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateHeatingInfo HeatingInfo {
            get {
                return this.heatingInfoField;
            }
            set {
                this.heatingInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateHumInfo HumInfo {
            get {
                return this.humInfoField;
            }
            set {
                this.humInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string KilnAlias {
            get {
                return this.kilnAliasField;
            }
            set {
                this.kilnAliasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string KilnAliasShort {
            get {
                return this.kilnAliasShortField;
            }
            set {
                this.kilnAliasShortField = value;
            }
        }
        
        /// <remarks/>
        public double NominalFinalHumidityControlValue {
            get {
                return this.nominalFinalHumidityControlValueField;
            }
            set {
                this.nominalFinalHumidityControlValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NominalFinalHumidityControlValueSpecified {
            get {
                return this.nominalFinalHumidityControlValueFieldSpecified;
            }
            set {
                this.nominalFinalHumidityControlValueFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double ProcessDurationHours {
            get {
                return this.processDurationHoursField;
            }
            set {
                this.processDurationHoursField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessDurationHoursSpecified {
            get {
                return this.processDurationHoursFieldSpecified;
            }
            set {
                this.processDurationHoursFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? RemainingProcessDurationHours {
            get {
                return this.remainingProcessDurationHoursField;
            }
            set {
                this.remainingProcessDurationHoursField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemainingProcessDurationHoursSpecified {
            get {
                return this.remainingProcessDurationHoursFieldSpecified;
            }
            set {
                this.remainingProcessDurationHoursFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public clsEnumsDryingStatusMainNetPC State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateTempClimateInfo TempClimateBooster {
            get {
                return this.tempClimateBoosterField;
            }
            set {
                this.tempClimateBoosterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateTempClimateInfo TempClimateZone1 {
            get {
                return this.tempClimateZone1Field;
            }
            set {
                this.tempClimateZone1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateTempClimateInfo TempClimateZone1003 {
            get {
                return this.tempClimateZone1003Field;
            }
            set {
                this.tempClimateZone1003Field = value;
            }
        }
        
        /// <remarks/>
        public double TempOutdoor {
            get {
                return this.tempOutdoorField;
            }
            set {
                this.tempOutdoorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempOutdoorSpecified {
            get {
                return this.tempOutdoorFieldSpecified;
            }
            set {
                this.tempOutdoorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public double? TempRamp {
            get {
                return this.tempRampField;
            }
            set {
                this.tempRampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempRampSpecified {
            get {
                return this.tempRampFieldSpecified;
            }
            set {
                this.tempRampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ThermicEnergy {
            get {
                return this.thermicEnergyField;
            }
            set {
                this.thermicEnergyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermicEnergySpecified {
            get {
                return this.thermicEnergyFieldSpecified;
            }
            set {
                this.thermicEnergyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ThermicPower {
            get {
                return this.thermicPowerField;
            }
            set {
                this.thermicPowerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThermicPowerSpecified {
            get {
                return this.thermicPowerFieldSpecified;
            }
            set {
                this.thermicPowerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnStateVntInfo VntInfo {
            get {
                return this.vntInfoField;
            }
            set {
                this.vntInfoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KilnSetup.ZoneDescription", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetupZoneDescription {
        
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private int lengthField;
        
        private bool lengthFieldSpecified;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        /// <remarks/>
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LengthSpecified {
            get {
                return this.lengthFieldSpecified;
            }
            set {
                this.lengthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KilnSetup.TypeDescription", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetupTypeDescription {
        
        private string chargingSideField;
        
        private string chargingTypeField;
        
        private string constructionTypeField;
        
        private string typeField;
        
        private string ventilationTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ChargingSide {
            get {
                return this.chargingSideField;
            }
            set {
                this.chargingSideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ChargingType {
            get {
                return this.chargingTypeField;
            }
            set {
                this.chargingTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ConstructionType {
            get {
                return this.constructionTypeField;
            }
            set {
                this.constructionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string VentilationType {
            get {
                return this.ventilationTypeField;
            }
            set {
                this.ventilationTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KilnSetup.HumidificationDescription", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetupHumidificationDescription {
        
        private string analogHumidificationTypeField;
        
        private bool hasHumidification1Field;
        
        private bool hasHumidification1FieldSpecified;
        
        private bool hasHumidification2Field;
        
        private bool hasHumidification2FieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AnalogHumidificationType {
            get {
                return this.analogHumidificationTypeField;
            }
            set {
                this.analogHumidificationTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool HasHumidification1 {
            get {
                return this.hasHumidification1Field;
            }
            set {
                this.hasHumidification1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasHumidification1Specified {
            get {
                return this.hasHumidification1FieldSpecified;
            }
            set {
                this.hasHumidification1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool HasHumidification2 {
            get {
                return this.hasHumidification2Field;
            }
            set {
                this.hasHumidification2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasHumidification2Specified {
            get {
                return this.hasHumidification2FieldSpecified;
            }
            set {
                this.hasHumidification2FieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
