namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class WoodMoistureInfo {
        
        private string kilnIdField;
        
        private WoodMoistureValueInfo[] valueInfosField;
        
        public string KilnId {
            get {
                return this.kilnIdField;
            }
            set {
                this.kilnIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public WoodMoistureValueInfo[] ValueInfos {
            get {
                return this.valueInfosField;
            }
            set {
                this.valueInfosField = value;
            }
        }
    }
}
