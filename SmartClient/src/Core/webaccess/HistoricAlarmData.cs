namespace SmartClient.Core.webaccess
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Alarming.AlarmHistory")]
    public class HistoricAlarmData
    {
        private System.Nullable<System.DateTime> acknowledgeDateField;

        private bool acknowledgeDateFieldSpecified;

        private string acknowledgeUserField;

        private System.Nullable<System.DateTime> activationDateField;

        private bool activationDateFieldSpecified;

        private int alarmBitField;

        private bool alarmBitFieldSpecified;

        private string alarmIdField;

        private string alarmItemNameField;

        private System.Nullable<System.DateTime> deactivationDateField;

        private bool deactivationDateFieldSpecified;

        private string groupIdField;

        private string groupNameField;

        private string referenceIdField;

        private AlarmGroupReferenceReferenceTypes referenceTypeField;

        private bool referenceTypeFieldSpecified;

        private string typeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> AcknowledgeDate
        {
            get
            {
                return this.acknowledgeDateField;
            }
            set
            {
                this.acknowledgeDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcknowledgeDateSpecified
        {
            get
            {
                return this.acknowledgeDateFieldSpecified;
            }
            set
            {
                this.acknowledgeDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AcknowledgeUser
        {
            get
            {
                return this.acknowledgeUserField;
            }
            set
            {
                this.acknowledgeUserField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ActivationDate
        {
            get
            {
                return this.activationDateField;
            }
            set
            {
                this.activationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivationDateSpecified
        {
            get
            {
                return this.activationDateFieldSpecified;
            }
            set
            {
                this.activationDateFieldSpecified = value;
            }
        }

        public int AlarmBit
        {
            get
            {
                return this.alarmBitField;
            }
            set
            {
                this.alarmBitField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlarmBitSpecified
        {
            get
            {
                return this.alarmBitFieldSpecified;
            }
            set
            {
                this.alarmBitFieldSpecified = value;
            }
        }

        public string AlarmId
        {
            get
            {
                return this.alarmIdField;
            }
            set
            {
                this.alarmIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AlarmItemName
        {
            get
            {
                return this.alarmItemNameField;
            }
            set
            {
                this.alarmItemNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DeactivationDate
        {
            get
            {
                return this.deactivationDateField;
            }
            set
            {
                this.deactivationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeactivationDateSpecified
        {
            get
            {
                return this.deactivationDateFieldSpecified;
            }
            set
            {
                this.deactivationDateFieldSpecified = value;
            }
        }

        public string GroupId
        {
            get
            {
                return this.groupIdField;
            }
            set
            {
                this.groupIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GroupName
        {
            get
            {
                return this.groupNameField;
            }
            set
            {
                this.groupNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceId
        {
            get
            {
                return this.referenceIdField;
            }
            set
            {
                this.referenceIdField = value;
            }
        }

        public AlarmGroupReferenceReferenceTypes ReferenceType
        {
            get
            {
                return this.referenceTypeField;
            }
            set
            {
                this.referenceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceTypeSpecified
        {
            get
            {
                return this.referenceTypeFieldSpecified;
            }
            set
            {
                this.referenceTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Alarming")]
    public class AdditionalInformation
    {
        private string informationIdField;

        public string InformationId
        {
            get
            {
                return this.informationIdField;
            }
            set
            {
                this.informationIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Alarming.AlarmHistory")]
    public class HistoricAdditionalInformationData
    {
        private System.Nullable<System.DateTime> activationDateField;

        private bool activationDateFieldSpecified;

        private string alarmIdField;

        private System.Nullable<System.DateTime> deactivationDateField;

        private bool deactivationDateFieldSpecified;

        private AdditionalInformation[] informationField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ActivationDate
        {
            get
            {
                return this.activationDateField;
            }
            set
            {
                this.activationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivationDateSpecified
        {
            get
            {
                return this.activationDateFieldSpecified;
            }
            set
            {
                this.activationDateFieldSpecified = value;
            }
        }

        public string AlarmId
        {
            get
            {
                return this.alarmIdField;
            }
            set
            {
                this.alarmIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DeactivationDate
        {
            get
            {
                return this.deactivationDateField;
            }
            set
            {
                this.deactivationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeactivationDateSpecified
        {
            get
            {
                return this.deactivationDateFieldSpecified;
            }
            set
            {
                this.deactivationDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Alarming")]
        public AdditionalInformation[] Information
        {
            get
            {
                return this.informationField;
            }
            set
            {
                this.informationField = value;
            }
        }
    }
}
