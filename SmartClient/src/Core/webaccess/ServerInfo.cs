namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class ServerInfo {
        private string serviceModulesField;
        private string versionField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServiceModules {
            get { return this.serviceModulesField; }
            set { this.serviceModulesField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Version {
            get { return this.versionField; }
            set { this.versionField = value; }
        }
    }
}
