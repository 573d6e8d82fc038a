namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateVntInfo {
        
        private System.Nullable<int> vnt1ActField;
        
        private bool vnt1ActFieldSpecified;
        
        private string vnt1CaptionField;
        
        private System.Nullable<int> vnt1NomField;
        
        private bool vnt1NomFieldSpecified;
        
        private System.Nullable<int> vnt2ActField;
        
        private bool vnt2ActFieldSpecified;
        
        private string vnt2CaptionField;
        
        private System.Nullable<int> vnt2NomField;
        
        private bool vnt2NomFieldSpecified;
        
        private System.Nullable<int> vnt3ActField;
        
        private bool vnt3ActFieldSpecified;
        
        private string vnt3CaptionField;
        
        private System.Nullable<int> vnt3NomField;
        
        private bool vnt3NomFieldSpecified;
        
        private System.Nullable<int> vntDirField;
        
        private bool vntDirFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt1Act {
            get {
                return this.vnt1ActField;
            }
            set {
                this.vnt1ActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt1ActSpecified {
            get {
                return this.vnt1ActFieldSpecified;
            }
            set {
                this.vnt1ActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Vnt1Caption {
            get {
                return this.vnt1CaptionField;
            }
            set {
                this.vnt1CaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt1Nom {
            get {
                return this.vnt1NomField;
            }
            set {
                this.vnt1NomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt1NomSpecified {
            get {
                return this.vnt1NomFieldSpecified;
            }
            set {
                this.vnt1NomFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt2Act {
            get {
                return this.vnt2ActField;
            }
            set {
                this.vnt2ActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt2ActSpecified {
            get {
                return this.vnt2ActFieldSpecified;
            }
            set {
                this.vnt2ActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Vnt2Caption {
            get {
                return this.vnt2CaptionField;
            }
            set {
                this.vnt2CaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt2Nom {
            get {
                return this.vnt2NomField;
            }
            set {
                this.vnt2NomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt2NomSpecified {
            get {
                return this.vnt2NomFieldSpecified;
            }
            set {
                this.vnt2NomFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt3Act {
            get {
                return this.vnt3ActField;
            }
            set {
                this.vnt3ActField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt3ActSpecified {
            get {
                return this.vnt3ActFieldSpecified;
            }
            set {
                this.vnt3ActFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Vnt3Caption {
            get {
                return this.vnt3CaptionField;
            }
            set {
                this.vnt3CaptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Vnt3Nom {
            get {
                return this.vnt3NomField;
            }
            set {
                this.vnt3NomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vnt3NomSpecified {
            get {
                return this.vnt3NomFieldSpecified;
            }
            set {
                this.vnt3NomFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> VntDir {
            get {
                return this.vntDirField;
            }
            set {
                this.vntDirField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VntDirSpecified {
            get {
                return this.vntDirFieldSpecified;
            }
            set {
                this.vntDirFieldSpecified = value;
            }
        }
    }
}
