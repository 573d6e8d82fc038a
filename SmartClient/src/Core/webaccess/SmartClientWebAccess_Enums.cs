#pragma warning disable 1591

namespace SmartClient.Core.webaccess {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Base.KilnManagement.Enums")]
    public enum clsEnumsDryingStatusMainNetPC {
        
        None,
        
        StartedNew,
        
        StartedContinue,
        
        StoppedBreak,
        
        StoppedSoftware,
        
        StoppedDigInput,
        
        StoppedWithFailure,
        
        StoppedFinish,
        
        Waiting,
        
        FunctionTest,
        
        LogisticKilnFill,
        
        LogisticKilnDoingFill,
        
        LogisticKilnEmpty,
        
        LogisticKilnDoingEmpty,
        
        Steaming,
        
        DeAcidification,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public enum KilnStateChangeRequest {
        
        StartNew,
        
        StartContinue,
        
        StartContinueAt,
        
        StopBreak,
        
        StopFinish,
        
        FunctionTestStart,
        
        FunctionTestStop,
        
        LogisticKilnFill,
        
        LogisticKilnDoingFill,
        
        LogisticKilnEmpty,
        
        LogisticKilnDoingEmpty,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.WebAccess.Data")]
    public enum NotificationService {
        
        None,
        
        ApnsSandbox,
        
        ApnsProductive,
        
        FCM,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SYSAVIA.Core.Common.Base.KilnManagement.Enums")]
    public enum SollDirection {
        
        Unkown,
        
        First,
        
        Second,
    }
}

#pragma warning restore 1591
