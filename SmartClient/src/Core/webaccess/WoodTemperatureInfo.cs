namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class WoodTemperatureInfo {
        
        private double avgTemperatureField;
        
        private bool avgTemperatureFieldSpecified;
        
        private string kilnIdField;
        
        private double maxTemperatureField;
        
        private bool maxTemperatureFieldSpecified;
        
        private double minTemperatureField;
        
        private bool minTemperatureFieldSpecified;
        
        private WoodTemperatureValueInfo[] valueInfosField;
        
        public double AvgTemperature {
            get {
                return this.avgTemperatureField;
            }
            set {
                this.avgTemperatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvgTemperatureSpecified {
            get {
                return this.avgTemperatureFieldSpecified;
            }
            set {
                this.avgTemperatureFieldSpecified = value;
            }
        }
        
        public string KilnId {
            get {
                return this.kilnIdField;
            }
            set {
                this.kilnIdField = value;
            }
        }
        
        public double MaxTemperature {
            get {
                return this.maxTemperatureField;
            }
            set {
                this.maxTemperatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxTemperatureSpecified {
            get {
                return this.maxTemperatureFieldSpecified;
            }
            set {
                this.maxTemperatureFieldSpecified = value;
            }
        }
        
        public double MinTemperature {
            get {
                return this.minTemperatureField;
            }
            set {
                this.minTemperatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinTemperatureSpecified {
            get {
                return this.minTemperatureFieldSpecified;
            }
            set {
                this.minTemperatureFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public WoodTemperatureValueInfo[] ValueInfos {
            get {
                return this.valueInfosField;
            }
            set {
                this.valueInfosField = value;
            }
        }
    }
}
