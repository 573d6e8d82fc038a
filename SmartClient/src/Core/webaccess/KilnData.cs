#pragma warning disable 1591

namespace SmartClient.Core.webaccess
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KilnSetup.HeatingDescription", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetupHeatingDescription
    {
        private bool hasBoosterField;

        private bool hasBoosterFieldSpecified;

        private bool hasHeating1Field;

        private bool hasHeating1FieldSpecified;

        private bool hasHeating2Field;

        private bool hasHeating2FieldSpecified;

        private string typeField;

        public bool HasBooster
        {
            get
            {
                return this.hasBoosterField;
            }
            set
            {
                this.hasBoosterField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasBoosterSpecified
        {
            get
            {
                return this.hasBoosterFieldSpecified;
            }
            set
            {
                this.hasBoosterFieldSpecified = value;
            }
        }

        public bool HasHeating1
        {
            get
            {
                return this.hasHeating1Field;
            }
            set
            {
                this.hasHeating1Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasHeating1Specified
        {
            get
            {
                return this.hasHeating1FieldSpecified;
            }
            set
            {
                this.hasHeating1FieldSpecified = value;
            }
        }

        public bool HasHeating2
        {
            get
            {
                return this.hasHeating2Field;
            }
            set
            {
                this.hasHeating2Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasHeating2Specified
        {
            get
            {
                return this.hasHeating2FieldSpecified;
            }
            set
            {
                this.hasHeating2FieldSpecified = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KilnSetup.FrequencyConverterDescription", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetupFrequencyConverterDescription
    {
        private bool hasAbluftFUsField;

        private bool hasAbluftFUsFieldSpecified;

        private bool hasUmluftFUsField;

        private bool hasUmluftFUsFieldSpecified;

        private int numberOfAbluftFUsField;

        private bool numberOfAbluftFUsFieldSpecified;

        private int numberOfBufferAbluftFoedertechnikFUsField;

        private bool numberOfBufferAbluftFoedertechnikFUsFieldSpecified;

        private int numberOfBufferBsZsField;

        private bool numberOfBufferBsZsFieldSpecified;

        private int numberOfBufferZsElField;

        private bool numberOfBufferZsElFieldSpecified;

        private int numberOfFoedertechnikBsFUsField;

        private bool numberOfFoedertechnikBsFUsFieldSpecified;

        private int numberOfFoedertechnikElFUsField;

        private bool numberOfFoedertechnikElFUsFieldSpecified;

        private int numberOfFoedertechnikZsFUsField;

        private bool numberOfFoedertechnikZsFUsFieldSpecified;

        private int numberOfUmluftFUsField;

        private bool numberOfUmluftFUsFieldSpecified;

        public bool HasAbluftFUs
        {
            get
            {
                return this.hasAbluftFUsField;
            }
            set
            {
                this.hasAbluftFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasAbluftFUsSpecified
        {
            get
            {
                return this.hasAbluftFUsFieldSpecified;
            }
            set
            {
                this.hasAbluftFUsFieldSpecified = value;
            }
        }

        public bool HasUmluftFUs
        {
            get
            {
                return this.hasUmluftFUsField;
            }
            set
            {
                this.hasUmluftFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasUmluftFUsSpecified
        {
            get
            {
                return this.hasUmluftFUsFieldSpecified;
            }
            set
            {
                this.hasUmluftFUsFieldSpecified = value;
            }
        }

        public int NumberOfAbluftFUs
        {
            get
            {
                return this.numberOfAbluftFUsField;
            }
            set
            {
                this.numberOfAbluftFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAbluftFUsSpecified
        {
            get
            {
                return this.numberOfAbluftFUsFieldSpecified;
            }
            set
            {
                this.numberOfAbluftFUsFieldSpecified = value;
            }
        }

        public int NumberOfBufferAbluftFoedertechnikFUs
        {
            get
            {
                return this.numberOfBufferAbluftFoedertechnikFUsField;
            }
            set
            {
                this.numberOfBufferAbluftFoedertechnikFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBufferAbluftFoedertechnikFUsSpecified
        {
            get
            {
                return this.numberOfBufferAbluftFoedertechnikFUsFieldSpecified;
            }
            set
            {
                this.numberOfBufferAbluftFoedertechnikFUsFieldSpecified = value;
            }
        }

        public int NumberOfBufferBsZs
        {
            get
            {
                return this.numberOfBufferBsZsField;
            }
            set
            {
                this.numberOfBufferBsZsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBufferBsZsSpecified
        {
            get
            {
                return this.numberOfBufferBsZsFieldSpecified;
            }
            set
            {
                this.numberOfBufferBsZsFieldSpecified = value;
            }
        }

        public int NumberOfBufferZsEl
        {
            get
            {
                return this.numberOfBufferZsElField;
            }
            set
            {
                this.numberOfBufferZsElField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBufferZsElSpecified
        {
            get
            {
                return this.numberOfBufferZsElFieldSpecified;
            }
            set
            {
                this.numberOfBufferZsElFieldSpecified = value;
            }
        }

        public int NumberOfFoedertechnikBsFUs
        {
            get
            {
                return this.numberOfFoedertechnikBsFUsField;
            }
            set
            {
                this.numberOfFoedertechnikBsFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfFoedertechnikBsFUsSpecified
        {
            get
            {
                return this.numberOfFoedertechnikBsFUsFieldSpecified;
            }
            set
            {
                this.numberOfFoedertechnikBsFUsFieldSpecified = value;
            }
        }

        public int NumberOfFoedertechnikElFUs
        {
            get
            {
                return this.numberOfFoedertechnikElFUsField;
            }
            set
            {
                this.numberOfFoedertechnikElFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfFoedertechnikElFUsSpecified
        {
            get
            {
                return this.numberOfFoedertechnikElFUsFieldSpecified;
            }
            set
            {
                this.numberOfFoedertechnikElFUsFieldSpecified = value;
            }
        }

        public int NumberOfFoedertechnikZsFUs
        {
            get
            {
                return this.numberOfFoedertechnikZsFUsField;
            }
            set
            {
                this.numberOfFoedertechnikZsFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfFoedertechnikZsFUsSpecified
        {
            get
            {
                return this.numberOfFoedertechnikZsFUsFieldSpecified;
            }
            set
            {
                this.numberOfFoedertechnikZsFUsFieldSpecified = value;
            }
        }

        public int NumberOfUmluftFUs
        {
            get
            {
                return this.numberOfUmluftFUsField;
            }
            set
            {
                this.numberOfUmluftFUsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUmluftFUsSpecified
        {
            get
            {
                return this.numberOfUmluftFUsFieldSpecified;
            }
            set
            {
                this.numberOfUmluftFUsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KilnSetup
    {
        private KilnSetupFrequencyConverterDescription frequencyConverterField;

        private KilnSetupHeatingDescription heatingField;

        private KilnSetupHumidificationDescription humidificationField;

        private bool isCoolFlapActiveField;

        private bool isCoolFlapActiveFieldSpecified;

        private bool isTempOutActiveField;

        private bool isTempOutActiveFieldSpecified;

        private bool isWrgActiveField;

        private bool isWrgActiveFieldSpecified;

        private string kilnIdField;

        private int numberOfMeasCardsField;

        private bool numberOfMeasCardsFieldSpecified;

        private int numberOfWoodReaderField;

        private bool numberOfWoodReaderFieldSpecified;

        private KilnSetupTypeDescription typeField;

        private string versionField;

        private KilnSetupZoneDescription zoneField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnSetupFrequencyConverterDescription FrequencyConverter
        {
            get
            {
                return this.frequencyConverterField;
            }
            set
            {
                this.frequencyConverterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnSetupHeatingDescription Heating
        {
            get
            {
                return this.heatingField;
            }
            set
            {
                this.heatingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnSetupHumidificationDescription Humidification
        {
            get
            {
                return this.humidificationField;
            }
            set
            {
                this.humidificationField = value;
            }
        }

        public bool IsCoolFlapActive
        {
            get
            {
                return this.isCoolFlapActiveField;
            }
            set
            {
                this.isCoolFlapActiveField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCoolFlapActiveSpecified
        {
            get
            {
                return this.isCoolFlapActiveFieldSpecified;
            }
            set
            {
                this.isCoolFlapActiveFieldSpecified = value;
            }
        }

        public bool IsTempOutActive
        {
            get
            {
                return this.isTempOutActiveField;
            }
            set
            {
                this.isTempOutActiveField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsTempOutActiveSpecified
        {
            get
            {
                return this.isTempOutActiveFieldSpecified;
            }
            set
            {
                this.isTempOutActiveFieldSpecified = value;
            }
        }

        public bool IsWrgActive
        {
            get
            {
                return this.isWrgActiveField;
            }
            set
            {
                this.isWrgActiveField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsWrgActiveSpecified
        {
            get
            {
                return this.isWrgActiveFieldSpecified;
            }
            set
            {
                this.isWrgActiveFieldSpecified = value;
            }
        }

        public string KilnId
        {
            get
            {
                return this.kilnIdField;
            }
            set
            {
                this.kilnIdField = value;
            }
        }

        public int NumberOfMeasCards
        {
            get
            {
                return this.numberOfMeasCardsField;
            }
            set
            {
                this.numberOfMeasCardsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfMeasCardsSpecified
        {
            get
            {
                return this.numberOfMeasCardsFieldSpecified;
            }
            set
            {
                this.numberOfMeasCardsFieldSpecified = value;
            }
        }

        public int NumberOfWoodReader
        {
            get
            {
                return this.numberOfWoodReaderField;
            }
            set
            {
                this.numberOfWoodReaderField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfWoodReaderSpecified
        {
            get
            {
                return this.numberOfWoodReaderFieldSpecified;
            }
            set
            {
                this.numberOfWoodReaderFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnSetupTypeDescription Type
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KilnSetupZoneDescription Zone
        {
            get
            {
                return this.zoneField;
            }
            set
            {
                this.zoneField = value;
            }
        }
    }
}
#pragma warning restore 1591
