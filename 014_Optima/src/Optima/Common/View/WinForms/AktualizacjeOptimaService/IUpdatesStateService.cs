namespace Optima.Common.View.WinForms.AktualizacjeOptimaService {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdatesStateResponseStatus", Namespace="http://schemas.datacontract.org/2004/07/UpdatesState")]
    public enum UpdatesStateResponseStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AktualizacjeOptimaService.IUpdatesStateService")]
    public interface IUpdatesStateService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdatesStateService/GetUpdatesState", ReplyAction="http://tempuri.org/IUpdatesStateService/GetUpdatesStateResponse")]
        Optima.Common.View.WinForms.AktualizacjeOptimaService.UpdatesStateInfo GetUpdatesState(System.Version optimaVersion, System.Version acoVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdatesStateService/IsUpdaterRunRequired", ReplyAction="http://tempuri.org/IUpdatesStateService/IsUpdaterRunRequiredResponse")]
        bool IsUpdaterRunRequired(System.Version optimaVersion, System.Version acoVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdatesStateService/IsUpdaterRunRequiredKeyNumber", ReplyAction="http://tempuri.org/IUpdatesStateService/IsUpdaterRunRequiredKeyNumberResponse")]
        bool IsUpdaterRunRequiredKeyNumber(System.Version optimaVersion, System.Version acoVersion, string keyNumber);
    }
}
