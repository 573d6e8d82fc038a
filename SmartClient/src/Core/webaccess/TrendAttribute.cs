namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class TrendAttribute {
        private int hysteresisField;
        private bool hysteresisFieldSpecified;
        private int idField;
        private bool idFieldSpecified;
        private string nameField;
        private int trendColorField;
        private bool trendColorFieldSpecified;
        private int valueDivisorField;
        private bool valueDivisorFieldSpecified;

        public int Hysteresis {
            get { return this.hysteresisField; }
            set { this.hysteresisField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HysteresisSpecified {
            get { return this.hysteresisFieldSpecified; }
            set { this.hysteresisFieldSpecified = value; }
        }

        public int Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get { return this.idFieldSpecified; }
            set { this.idFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public int TrendColor {
            get { return this.trendColorField; }
            set { this.trendColorField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrendColorSpecified {
            get { return this.trendColorFieldSpecified; }
            set { this.trendColorFieldSpecified = value; }
        }

        public int ValueDivisor {
            get { return this.valueDivisorField; }
            set { this.valueDivisorField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueDivisorSpecified {
            get { return this.valueDivisorFieldSpecified; }
            set { this.valueDivisorFieldSpecified = value; }
        }
    }
}
