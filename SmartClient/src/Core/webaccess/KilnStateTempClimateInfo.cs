namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnStateTempClimateInfo {
        
        private string captionField;
        
        private System.Nullable<double> emcAct1ZoneField;
        
        private bool emcAct1ZoneFieldSpecified;
        
        private System.Nullable<double> emcAct2ZoneField;
        
        private bool emcAct2ZoneFieldSpecified;
        
        private System.Nullable<double> emcNomZoneField;
        
        private bool emcNomZoneFieldSpecified;
        
        private SollDirection entrySideField;
        
        private bool entrySideFieldSpecified;
        
        private System.Nullable<double> tempAct1ZoneField;
        
        private bool tempAct1ZoneFieldSpecified;
        
        private string tempAct1ZoneTextField;
        
        private System.Nullable<double> tempAct2ZoneField;
        
        private bool tempAct2ZoneFieldSpecified;
        
        private string tempAct2ZoneTextField;
        
        private System.Nullable<double> tempNomZoneField;
        
        private bool tempNomZoneFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EmcAct1Zone {
            get {
                return this.emcAct1ZoneField;
            }
            set {
                this.emcAct1ZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmcAct1ZoneSpecified {
            get {
                return this.emcAct1ZoneFieldSpecified;
            }
            set {
                this.emcAct1ZoneFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EmcAct2Zone {
            get {
                return this.emcAct2ZoneField;
            }
            set {
                this.emcAct2ZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmcAct2ZoneSpecified {
            get {
                return this.emcAct2ZoneFieldSpecified;
            }
            set {
                this.emcAct2ZoneFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> EmcNomZone {
            get {
                return this.emcNomZoneField;
            }
            set {
                this.emcNomZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmcNomZoneSpecified {
            get {
                return this.emcNomZoneFieldSpecified;
            }
            set {
                this.emcNomZoneFieldSpecified = value;
            }
        }
        
        public SollDirection EntrySide {
            get {
                return this.entrySideField;
            }
            set {
                this.entrySideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntrySideSpecified {
            get {
                return this.entrySideFieldSpecified;
            }
            set {
                this.entrySideFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> TempAct1Zone {
            get {
                return this.tempAct1ZoneField;
            }
            set {
                this.tempAct1ZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempAct1ZoneSpecified {
            get {
                return this.tempAct1ZoneFieldSpecified;
            }
            set {
                this.tempAct1ZoneFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TempAct1ZoneText {
            get {
                return this.tempAct1ZoneTextField;
            }
            set {
                this.tempAct1ZoneTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> TempAct2Zone {
            get {
                return this.tempAct2ZoneField;
            }
            set {
                this.tempAct2ZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempAct2ZoneSpecified {
            get {
                return this.tempAct2ZoneFieldSpecified;
            }
            set {
                this.tempAct2ZoneFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TempAct2ZoneText {
            get {
                return this.tempAct2ZoneTextField;
            }
            set {
                this.tempAct2ZoneTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> TempNomZone {
            get {
                return this.tempNomZoneField;
            }
            set {
                this.tempNomZoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempNomZoneSpecified {
            get {
                return this.tempNomZoneFieldSpecified;
            }
            set {
                this.tempNomZoneFieldSpecified = value;
            }
        }
    }
}
