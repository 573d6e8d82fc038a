namespace SmartClient.Core.webaccess {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class Alarm {
        private string acknowlededByField;
        private System.DateTime acknowlededDateField;
        private bool acknowlededDateFieldSpecified;
        private System.DateTime activationDateField;
        private bool activationDateFieldSpecified;
        private int backgroundColorField;
        private bool backgroundColorFieldSpecified;
        private string categoryField;
        private string categoryLanguageIdField;
        private System.DateTime deactivationDateField;
        private bool deactivationDateFieldSpecified;
        private string groupField;
        private string groupLanguageIdField;
        private string idField;
        private int kindField;
        private AlarmState stateField;
        private bool stateFieldSpecified;
        private string textField;
        private string textLanguageIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AcknowlededBy {
            get { return this.acknowlededByField; }
            set { this.acknowlededByField = value; }
        }

        public System.DateTime AcknowlededDate {
            get { return this.acknowlededDateField; }
            set { this.acknowlededDateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcknowlededDateSpecified {
            get { return this.acknowlededDateFieldSpecified; }
            set { this.acknowlededDateFieldSpecified = value; }
        }

        public System.DateTime ActivationDate {
            get { return this.activationDateField; }
            set { this.activationDateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivationDateSpecified {
            get { return this.activationDateFieldSpecified; }
            set { this.activationDateFieldSpecified = value; }
        }

        public int BackgroundColor {
            get { return this.backgroundColorField; }
            set { this.backgroundColorField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackgroundColorSpecified {
            get { return this.backgroundColorFieldSpecified; }
            set { this.backgroundColorFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Category {
            get { return this.categoryField; }
            set { this.categoryField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CategoryLanguageId {
            get { return this.categoryLanguageIdField; }
            set { this.categoryLanguageIdField = value; }
        }

        public System.DateTime DeactivationDate {
            get { return this.deactivationDateField; }
            set { this.deactivationDateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeactivationDateSpecified {
            get { return this.deactivationDateFieldSpecified; }
            set { this.deactivationDateFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Group {
            get { return this.groupField; }
            set { this.groupField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GroupLanguageId {
            get { return this.groupLanguageIdField; }
            set { this.groupLanguageIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        public int Kind {
            get { return this.kindField; }
            set { this.kindField = value; }
        }

        public AlarmState State {
            get { return this.stateField; }
            set { this.stateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified {
            get { return this.stateFieldSpecified; }
            set { this.stateFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Text {
            get { return this.textField; }
            set { this.textField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TextLanguageId {
            get { return this.textLanguageIdField; }
            set { this.textLanguageIdField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class Block {
        private string idField;
        private Kiln[] kilnsField;
        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Kiln[] Kilns {
            get { return this.kilnsField; }
            set { this.kilnsField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class CurrentTrendDataRequest {
        private System.DateTime fromDateField;
        private bool fromDateFieldSpecified;
        private int[] trendIdsField;

        public System.DateTime FromDate {
            get { return this.fromDateField; }
            set { this.fromDateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromDateSpecified {
            get { return this.fromDateFieldSpecified; }
            set { this.fromDateFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public int[] TrendIds {
            get { return this.trendIdsField; }
            set { this.trendIdsField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class Drying {
        private string chargeField;
        private string customerField;
        private string descriptionField;
        private string dimensionField;
        private string dryingProgramNameField;
        private double finalMoistureField;
        private bool finalMoistureFieldSpecified;
        private string idField;
        private string kilnIdField;
        private string notesField;
        private string orderField;
        private int processNumberField;
        private bool processNumberFieldSpecified;
        private float volumeField;
        private bool volumeFieldSpecified;
        private string woodKindField;
        private float woodThicknessField;
        private bool woodThicknessFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Charge {
            get { return this.chargeField; }
            set { this.chargeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Customer {
            get { return this.customerField; }
            set { this.customerField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Dimension {
            get { return this.dimensionField; }
            set { this.dimensionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DryingProgramName {
            get { return this.dryingProgramNameField; }
            set { this.dryingProgramNameField = value; }
        }

        public double FinalMoisture {
            get { return this.finalMoistureField; }
            set { this.finalMoistureField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinalMoistureSpecified {
            get { return this.finalMoistureFieldSpecified; }
            set { this.finalMoistureFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string KilnId {
            get { return this.kilnIdField; }
            set { this.kilnIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Notes {
            get { return this.notesField; }
            set { this.notesField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Order {
            get { return this.orderField; }
            set { this.orderField = value; }
        }

        public int ProcessNumber {
            get { return this.processNumberField; }
            set { this.processNumberField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessNumberSpecified {
            get { return this.processNumberFieldSpecified; }
            set { this.processNumberFieldSpecified = value; }
        }

        public float Volume {
            get { return this.volumeField; }
            set { this.volumeField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolumeSpecified {
            get { return this.volumeFieldSpecified; }
            set { this.volumeFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string WoodKind {
            get { return this.woodKindField; }
            set { this.woodKindField = value; }
        }

        public float WoodThickness {
            get { return this.woodThicknessField; }
            set { this.woodThicknessField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WoodThicknessSpecified {
            get { return this.woodThicknessFieldSpecified; }
            set { this.woodThicknessFieldSpecified = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class DryingAssistantSettings {
        private int[] dryingAssistantEFKCustomMPsField;
        private DryingAssistantMpSetting dryingAssistantEFKSettingField;
        private bool dryingAssistantEFKSettingFieldSpecified;
        private bool dryingAssistantEnabledField;
        private bool dryingAssistantEnabledFieldSpecified;
        private double dryingAssistantMaxField;
        private bool dryingAssistantMaxFieldSpecified;
        private double dryingAssistantMinField;
        private bool dryingAssistantMinFieldSpecified;
        private int[] dryingAssistantTRFCustomMPsField;
        private DryingAssistantMpSetting dryingAssistantTRFSettingField;
        private bool dryingAssistantTRFSettingFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public int[] DryingAssistantEFKCustomMPs {
            get { return this.dryingAssistantEFKCustomMPsField; }
            set { this.dryingAssistantEFKCustomMPsField = value; }
        }

        public DryingAssistantMpSetting DryingAssistantEFKSetting {
            get { return this.dryingAssistantEFKSettingField; }
            set { this.dryingAssistantEFKSettingField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingAssistantEFKSettingSpecified {
            get { return this.dryingAssistantEFKSettingFieldSpecified; }
            set { this.dryingAssistantEFKSettingFieldSpecified = value; }
        }

        public bool DryingAssistantEnabled {
            get { return this.dryingAssistantEnabledField; }
            set { this.dryingAssistantEnabledField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingAssistantEnabledSpecified {
            get { return this.dryingAssistantEnabledFieldSpecified; }
            set { this.dryingAssistantEnabledFieldSpecified = value; }
        }

        public double DryingAssistantMax {
            get { return this.dryingAssistantMaxField; }
            set { this.dryingAssistantMaxField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingAssistantMaxSpecified {
            get { return this.dryingAssistantMaxFieldSpecified; }
            set { this.dryingAssistantMaxFieldSpecified = value; }
        }

        public double DryingAssistantMin {
            get { return this.dryingAssistantMinField; }
            set { this.dryingAssistantMinField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingAssistantMinSpecified {
            get { return this.dryingAssistantMinFieldSpecified; }
            set { this.dryingAssistantMinFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public int[] DryingAssistantTRFCustomMPs {
            get { return this.dryingAssistantTRFCustomMPsField; }
            set { this.dryingAssistantTRFCustomMPsField = value; }
        }

        public DryingAssistantMpSetting DryingAssistantTRFSetting {
            get { return this.dryingAssistantTRFSettingField; }
            set { this.dryingAssistantTRFSettingField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryingAssistantTRFSettingSpecified {
            get { return this.dryingAssistantTRFSettingFieldSpecified; }
            set { this.dryingAssistantTRFSettingFieldSpecified = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class KBOSettings {
        private double finalMoistureField;
        private bool finalMoistureFieldSpecified;

        public double FinalMoisture {
            get { return this.finalMoistureField; }
            set { this.finalMoistureField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinalMoistureSpecified {
            get { return this.finalMoistureFieldSpecified; }
            set { this.finalMoistureFieldSpecified = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class Kiln {
        private string blockIdField;
        private string idField;
        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BlockId {
            get { return this.blockIdField; }
            set { this.blockIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class LanguageText {
        private string idField;
        private string textField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Text {
            get { return this.textField; }
            set { this.textField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class Phase {
        private string idField;
        private string langTextField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LangText {
            get { return this.langTextField; }
            set { this.langTextField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public class UserGroup {
        private string idField;
        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get { return this.idField; }
            set { this.idField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }
}
