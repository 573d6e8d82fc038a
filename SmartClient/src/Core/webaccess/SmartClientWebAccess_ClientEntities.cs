#pragma warning disable 1591

namespace SmartClient.Core.webaccess {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Alarming")]
    public enum AlarmState {
        
        Inactive,
        
        AcknowledgedCleared,
        
        Cleared,
        
        UpcomingAcknowledged,
        
        Upcoming,
        
        Reactivated,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DryingItem.DryingState", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Base.DryingsManagement")]
    public enum DryingItemDryingState {
        
        None,
        
        Current,
        
        Prepared,
        
        Archive,
        
        Preset,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AlarmGroupReference.ReferenceTypes", Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Common.Alarming.BusinessLogic")]
    public enum AlarmGroupReferenceReferenceTypes {
        
        Kiln,
        
        PLC,
        
        System,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Base.KilnManagement.Enu" +
        "ms")]
    public enum DryingAssistantMpSetting {
        
        None,
        
        TheMoistestMp,
        
        The2MoistestMps,
        
        The3MoistestMps,
        
        The4MoistestMps,
        
        AllMpsWithoutMaxMin,
        
        AllMpsWithoutMax2Min,
        
        AllMpsWithout2Max2Min,
        
        AllMpsWithout2Min,
        
        Median2,
        
        Custom,
        
        TRFQuality,
        
        Default,
    }
}

#pragma warning restore 1591
