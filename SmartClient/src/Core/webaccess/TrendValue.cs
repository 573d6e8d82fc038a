namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class TrendValue {
        private ushort itemIdField;
        private bool itemIdFieldSpecified;
        private int timeStampField;
        private bool timeStampFieldSpecified;
        private int valueField;
        private bool valueFieldSpecified;

        public ushort ItemId {
            get { return this.itemIdField; }
            set { this.itemIdField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemIdSpecified {
            get { return this.itemIdFieldSpecified; }
            set { this.itemIdFieldSpecified = value; }
        }

        public int TimeStamp {
            get { return this.timeStampField; }
            set { this.timeStampField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStampSpecified {
            get { return this.timeStampFieldSpecified; }
            set { this.timeStampFieldSpecified = value; }
        }

        public int Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get { return this.valueFieldSpecified; }
            set { this.valueFieldSpecified = value; }
        }
    }
}
