namespace AdeClient.UserSrv {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public enum MessageDirection {
        
        /// <remarks/>
        None = 1,
        
        /// <remarks/>
        Outgoing = 2,
        
        /// <remarks/>
        Incoming = 4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public enum MessageStatus {
        
        /// <remarks/>
        None = 1,
        
        /// <remarks/>
        Delivered = 2,
        
        /// <remarks/>
        PartiallyDelivered = 4,
        
        /// <remarks/>
        NotYetDelivered = 8,
        
        /// <remarks/>
        TimedOut = 16,
        
        /// <remarks/>
        Deleted = 32,
        
        /// <remarks/>
        Rejected = 64,
        
        /// <remarks/>
        All = 128,
    }
}
