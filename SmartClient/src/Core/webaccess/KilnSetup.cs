#pragma warning disable 1591

namespace SmartClient.Core.webaccess
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class FunctionTestInfo
    {
        private bool alarmLampField;

        private bool alarmLampFieldSpecified;

        private string canStopFunctionTestErrorTextField;

        private bool canUseAndStopFunctionTestField;

        private bool canUseAndStopFunctionTestFieldSpecified;

        private int dehumValueField;

        private bool dehumValueFieldSpecified;

        private int fanAirDirectionField;

        private bool fanAirDirectionFieldSpecified;

        private int fanValueField;

        private bool fanValueFieldSpecified;

        private bool heatPumpField;

        private bool heatPumpFieldSpecified;

        private int heatPumpValueField;

        private bool heatPumpValueFieldSpecified;

        private int hum1ValueField;

        private bool hum1ValueFieldSpecified;

        private int hum2ValueField;

        private bool hum2ValueFieldSpecified;

        private int humAValueField;

        private bool humAValueFieldSpecified;

        private bool specificAlarmField;

        private bool specificAlarmFieldSpecified;

        private bool startLampField;

        private bool startLampFieldSpecified;

        private bool steamBasinField;

        private bool steamBasinFieldSpecified;

        public bool AlarmLamp
        {
            get
            {
                return this.alarmLampField;
            }
            set
            {
                this.alarmLampField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlarmLampSpecified
        {
            get
            {
                return this.alarmLampFieldSpecified;
            }
            set
            {
                this.alarmLampFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CanStopFunctionTestErrorText
        {
            get
            {
                return this.canStopFunctionTestErrorTextField;
            }
            set
            {
                this.canStopFunctionTestErrorTextField = value;
            }
        }

        public bool CanUseAndStopFunctionTest
        {
            get
            {
                return this.canUseAndStopFunctionTestField;
            }
            set
            {
                this.canUseAndStopFunctionTestField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanUseAndStopFunctionTestSpecified
        {
            get
            {
                return this.canUseAndStopFunctionTestFieldSpecified;
            }
            set
            {
                this.canUseAndStopFunctionTestFieldSpecified = value;
            }
        }

        public int DehumValue
        {
            get
            {
                return this.dehumValueField;
            }
            set
            {
                this.dehumValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DehumValueSpecified
        {
            get
            {
                return this.dehumValueFieldSpecified;
            }
            set
            {
                this.dehumValueFieldSpecified = value;
            }
        }

        public int FanAirDirection
        {
            get
            {
                return this.fanAirDirectionField;
            }
            set
            {
                this.fanAirDirectionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FanAirDirectionSpecified
        {
            get
            {
                return this.fanAirDirectionFieldSpecified;
            }
            set
            {
                this.fanAirDirectionFieldSpecified = value;
            }
        }

        public int FanValue
        {
            get
            {
                return this.fanValueField;
            }
            set
            {
                this.fanValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FanValueSpecified
        {
            get
            {
                return this.fanValueFieldSpecified;
            }
            set
            {
                this.fanValueFieldSpecified = value;
            }
        }

        public bool HeatPump
        {
            get
            {
                return this.heatPumpField;
            }
            set
            {
                this.heatPumpField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeatPumpSpecified
        {
            get
            {
                return this.heatPumpFieldSpecified;
            }
            set
            {
                this.heatPumpFieldSpecified = value;
            }
        }

        public int HeatPumpValue
        {
            get
            {
                return this.heatPumpValueField;
            }
            set
            {
                this.heatPumpValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeatPumpValueSpecified
        {
            get
            {
                return this.heatPumpValueFieldSpecified;
            }
            set
            {
                this.heatPumpValueFieldSpecified = value;
            }
        }

        public int Hum1Value
        {
            get
            {
                return this.hum1ValueField;
            }
            set
            {
                this.hum1ValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum1ValueSpecified
        {
            get
            {
                return this.hum1ValueFieldSpecified;
            }
            set
            {
                this.hum1ValueFieldSpecified = value;
            }
        }

        public int Hum2Value
        {
            get
            {
                return this.hum2ValueField;
            }
            set
            {
                this.hum2ValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum2ValueSpecified
        {
            get
            {
                return this.hum2ValueFieldSpecified;
            }
            set
            {
                this.hum2ValueFieldSpecified = value;
            }
        }

        public int HumAValue
        {
            get
            {
                return this.humAValueField;
            }
            set
            {
                this.humAValueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HumAValueSpecified
        {
            get
            {
                return this.humAValueFieldSpecified;
            }
            set
            {
                this.humAValueFieldSpecified = value;
            }
        }

        public bool SpecificAlarm
        {
            get
            {
                return this.specificAlarmField;
            }
            set
            {
                this.specificAlarmField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecificAlarmSpecified
        {
            get
            {
                return this.specificAlarmFieldSpecified;
            }
            set
            {
                this.specificAlarmFieldSpecified = value;
            }
        }

        public bool StartLamp
        {
            get
            {
                return this.startLampField;
            }
            set
            {
                this.startLampField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartLampSpecified
        {
            get
            {
                return this.startLampFieldSpecified;
            }
            set
            {
                this.startLampFieldSpecified = value;
            }
        }

        public bool SteamBasin
        {
            get
            {
                return this.steamBasinField;
            }
            set
            {
                this.steamBasinField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SteamBasinSpecified
        {
            get
            {
                return this.steamBasinFieldSpecified;
            }
            set
            {
                this.steamBasinFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class DryingEvent
    {
        private System.DateTime eventDateField;

        private bool eventDateFieldSpecified;

        private int eventIdField;

        private bool eventIdFieldSpecified;

        private string idField;

        private string userIdField;

        public System.DateTime EventDate
        {
            get
            {
                return this.eventDateField;
            }
            set
            {
                this.eventDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EventDateSpecified
        {
            get
            {
                return this.eventDateFieldSpecified;
            }
            set
            {
                this.eventDateFieldSpecified = value;
            }
        }

        public int EventId
        {
            get
            {
                return this.eventIdField;
            }
            set
            {
                this.eventIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EventIdSpecified
        {
            get
            {
                return this.eventIdFieldSpecified;
            }
            set
            {
                this.eventIdFieldSpecified = value;
            }
        }

        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Basic")]
    public class DryingAssistantPreview
    {
        private System.Nullable<double> eFKPreviewField;

        private bool eFKPreviewFieldSpecified;

        private double[] eFKValuesField;

        private System.Nullable<double> tRFPreviewField;

        private bool tRFPreviewFieldSpecified;

        private double[] tRFValuesField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EFKPreview
        {
            get
            {
                return this.eFKPreviewField;
            }
            set
            {
                this.eFKPreviewField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EFKPreviewSpecified
        {
            get
            {
                return this.eFKPreviewFieldSpecified;
            }
            set
            {
                this.eFKPreviewFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public double[] EFKValues
        {
            get
            {
                return this.eFKValuesField;
            }
            set
            {
                this.eFKValuesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> TRFPreview
        {
            get
            {
                return this.tRFPreviewField;
            }
            set
            {
                this.tRFPreviewField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TRFPreviewSpecified
        {
            get
            {
                return this.tRFPreviewFieldSpecified;
            }
            set
            {
                this.tRFPreviewFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public double[] TRFValues
        {
            get
            {
                return this.tRFValuesField;
            }
            set
            {
                this.tRFValuesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class TrendValueWithDateTime
    {
        private ushort itemIdField;

        private bool itemIdFieldSpecified;

        private System.DateTime timeStampField;

        private bool timeStampFieldSpecified;

        private int valueField;

        private bool valueFieldSpecified;

        public ushort ItemId
        {
            get
            {
                return this.itemIdField;
            }
            set
            {
                this.itemIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemIdSpecified
        {
            get
            {
                return this.itemIdFieldSpecified;
            }
            set
            {
                this.itemIdFieldSpecified = value;
            }
        }

        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStampSpecified
        {
            get
            {
                return this.timeStampFieldSpecified;
            }
            set
            {
                this.timeStampFieldSpecified = value;
            }
        }

        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified
        {
            get
            {
                return this.valueFieldSpecified;
            }
            set
            {
                this.valueFieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
