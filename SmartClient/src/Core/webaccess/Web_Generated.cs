namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public partial class FunctionTestRequest {
        
        private System.Nullable<bool> alarmLampField;
        
        private bool alarmLampFieldSpecified;
        
        private System.Nullable<int> dehumValueField;
        
        private bool dehumValueFieldSpecified;
        
        private System.Nullable<int> fanAirDirectionField;
        
        private bool fanAirDirectionFieldSpecified;
        
        private System.Nullable<int> fanValueField;
        
        private bool fanValueFieldSpecified;
        
        private System.Nullable<bool> heatPumpField;
        
        private bool heatPumpFieldSpecified;
        
        private System.Nullable<int> heatPumpValueField;
        
        private bool heatPumpValueFieldSpecified;
        
        private System.Nullable<int> hum1ValueField;
        
        private bool hum1ValueFieldSpecified;
        
        private System.Nullable<int> hum2ValueField;
        
        private bool hum2ValueFieldSpecified;
        
        private System.Nullable<int> humAValueField;
        
        private bool humAValueFieldSpecified;
        
        private System.Nullable<bool> specificAlarmField;
        
        private bool specificAlarmFieldSpecified;
        
        private System.Nullable<bool> startLampField;
        
        private bool startLampFieldSpecified;
        
        private System.Nullable<bool> steamBasinField;
        
        private bool steamBasinFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> AlarmLamp {
            get {
                return this.alarmLampField;
            }
            set {
                this.alarmLampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlarmLampSpecified {
            get {
                return this.alarmLampFieldSpecified;
            }
            set {
                this.alarmLampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> DehumValue {
            get {
                return this.dehumValueField;
            }
            set {
                this.dehumValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DehumValueSpecified {
            get {
                return this.dehumValueFieldSpecified;
            }
            set {
                this.dehumValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> FanAirDirection {
            get {
                return this.fanAirDirectionField;
            }
            set {
                this.fanAirDirectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FanAirDirectionSpecified {
            get {
                return this.fanAirDirectionFieldSpecified;
            }
            set {
                this.fanAirDirectionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> FanValue {
            get {
                return this.fanValueField;
            }
            set {
                this.fanValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FanValueSpecified {
            get {
                return this.fanValueFieldSpecified;
            }
            set {
                this.fanValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> HeatPump {
            get {
                return this.heatPumpField;
            }
            set {
                this.heatPumpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeatPumpSpecified {
            get {
                return this.heatPumpFieldSpecified;
            }
            set {
                this.heatPumpFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> HeatPumpValue {
            get {
                return this.heatPumpValueField;
            }
            set {
                this.heatPumpValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeatPumpValueSpecified {
            get {
                return this.heatPumpValueFieldSpecified;
            }
            set {
                this.heatPumpValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Hum1Value {
            get {
                return this.hum1ValueField;
            }
            set {
                this.hum1ValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum1ValueSpecified {
            get {
                return this.hum1ValueFieldSpecified;
            }
            set {
                this.hum1ValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Hum2Value {
            get {
                return this.hum2ValueField;
            }
            set {
                this.hum2ValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum2ValueSpecified {
            get {
                return this.hum2ValueFieldSpecified;
            }
            set {
                this.hum2ValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> HumAValue {
            get {
                return this.humAValueField;
            }
            set {
                this.humAValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HumAValueSpecified {
            get {
                return this.humAValueFieldSpecified;
            }
            set {
                this.humAValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> SpecificAlarm {
            get {
                return this.specificAlarmField;
            }
            set {
                this.specificAlarmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecificAlarmSpecified {
            get {
                return this.specificAlarmFieldSpecified;
            }
            set {
                this.specificAlarmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> StartLamp {
            get {
                return this.startLampField;
            }
            set {
                this.startLampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartLampSpecified {
            get {
                return this.startLampFieldSpecified;
            }
            set {
                this.startLampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> SteamBasin {
            get {
                return this.steamBasinField;
            }
            set {
                this.steamBasinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SteamBasinSpecified {
            get {
                return this.steamBasinFieldSpecified;
            }
            set {
                this.steamBasinFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public partial class DeviceTokenInfo {
        
        private string deviceTokenField;
        
        private NotificationService serviceField;
        
        private bool serviceFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceToken {
            get {
                return this.deviceTokenField;
            }
            set {
                this.deviceTokenField = value;
            }
        }
        
        public NotificationService Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceSpecified {
            get {
                return this.serviceFieldSpecified;
            }
            set {
                this.serviceFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public partial class TokenInfo {
        
        private string cField;
        
        private string dField;
        
        private string lField;
        
        private NotificationService nField;
        
        private bool nFieldSpecified;
        
        private string pField;
        
        private string plField;
        
        private string sField;
        
        private string tField;
        
        private string uField;
        
        private string vField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string D {
            get {
                return this.dField;
            }
            set {
                this.dField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string L {
            get {
                return this.lField;
            }
            set {
                this.lField = value;
            }
        }
        
        public NotificationService N {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NSpecified {
            get {
                return this.nFieldSpecified;
            }
            set {
                this.nFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Pl {
            get {
                return this.plField;
            }
            set {
                this.plField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string T {
            get {
                return this.tField;
            }
            set {
                this.tField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U {
            get {
                return this.uField;
            }
            set {
                this.uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string V {
            get {
                return this.vField;
            }
            set {
                this.vField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public partial class WoodTemperatureValueInfo {
        
        private bool useField;
        
        private bool useFieldSpecified;
        
        private double valueField;
        
        private bool valueFieldSpecified;
        
        public bool Use {
            get {
                return this.useField;
            }
            set {
                this.useField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseSpecified {
            get {
                return this.useFieldSpecified;
            }
            set {
                this.useFieldSpecified = value;
            }
        }
        
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
}
