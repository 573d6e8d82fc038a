namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateHumInfo {
        
        private System.Nullable<int> hum1ActField;
        
        private bool hum1ActFieldSpecified;
        
        private System.Nullable<int> hum2ActField;
        
        private bool hum2ActFieldSpecified;
        
        private System.Nullable<int> humAActField;
        
        private bool humAActFieldSpecified;
        
        private System.Nullable<double> steamWaterConsField;
        
        private bool steamWaterConsFieldSpecified;
        
        private System.Nullable<double> sumHoursField;
        
        private bool sumHoursFieldSpecified;
        
        private System.Nullable<int> sumPercentField;
        
        private bool sumPercentFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Hum1Act {
            get {
                return this.hum1ActField;
            }
            set {
                this.hum1ActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum1ActSpecified {
            get {
                return this.hum1ActFieldSpecified;
            }
            set {
                this.hum1ActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Hum2Act {
            get {
                return this.hum2ActField;
            }
            set {
                this.hum2ActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Hum2ActSpecified {
            get {
                return this.hum2ActFieldSpecified;
            }
            set {
                this.hum2ActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> HumAAct {
            get {
                return this.humAActField;
            }
            set {
                this.humAActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HumAActSpecified {
            get {
                return this.humAActFieldSpecified;
            }
            set {
                this.humAActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SteamWaterCons {
            get {
                return this.steamWaterConsField;
            }
            set {
                this.steamWaterConsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SteamWaterConsSpecified {
            get {
                return this.steamWaterConsFieldSpecified;
            }
            set {
                this.steamWaterConsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SumHours {
            get {
                return this.sumHoursField;
            }
            set {
                this.sumHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SumHoursSpecified {
            get {
                return this.sumHoursFieldSpecified;
            }
            set {
                this.sumHoursFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> SumPercent {
            get {
                return this.sumPercentField;
            }
            set {
                this.sumPercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SumPercentSpecified {
            get {
                return this.sumPercentFieldSpecified;
            }
            set {
                this.sumPercentFieldSpecified = value;
            }
        }
    }
}
