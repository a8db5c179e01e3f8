namespace Optima.Common.Logic.ePracownikService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PobierzDaneRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement xmlDoc;

        public PobierzDaneRequestBody() {
        }
        
        public PobierzDaneRequestBody(System.Xml.Linq.XElement xmlDoc) {
            this.xmlDoc = xmlDoc;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PobierzDaneResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PobierzDaneResponse", Namespace="http://tempuri.org/", Order=0)]
        public PobierzDaneResponseBody Body;

        public PobierzDaneResponse() {
        }
        
        public PobierzDaneResponse(PobierzDaneResponseBody Body) {
            this.Body = Body;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PobierzDaneResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement PobierzDaneResult;

        public PobierzDaneResponseBody() {
        }
        
        public PobierzDaneResponseBody(System.Xml.Linq.XElement PobierzDaneResult) {
            this.PobierzDaneResult = PobierzDaneResult;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ZakupOkresPlatnyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ZakupOkresPlatny", Namespace="http://tempuri.org/", Order=0)]
        public ZakupOkresPlatnyRequestBody Body;

        public ZakupOkresPlatnyRequest() {
        }
        
        public ZakupOkresPlatnyRequest(ZakupOkresPlatnyRequestBody Body) {
            this.Body = Body;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ZakupOkresPlatnyRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement xmlDoc;

        public ZakupOkresPlatnyRequestBody() {
        }
        
        public ZakupOkresPlatnyRequestBody(System.Xml.Linq.XElement xmlDoc) {
            this.xmlDoc = xmlDoc;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ZakupOkresPlatnyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ZakupOkresPlatnyResponse", Namespace="http://tempuri.org/", Order=0)]
        public ZakupOkresPlatnyResponseBody Body;

        public ZakupOkresPlatnyResponse() {
        }
        
        public ZakupOkresPlatnyResponse(ZakupOkresPlatnyResponseBody Body) {
            this.Body = Body;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ZakupOkresPlatnyResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement ZakupOkresPlatnyResult;

        public ZakupOkresPlatnyResponseBody() {
        }
        
        public ZakupOkresPlatnyResponseBody(System.Xml.Linq.XElement ZakupOkresPlatnyResult) {
            this.ZakupOkresPlatnyResult = ZakupOkresPlatnyResult;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RejestrujRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Rejestruj", Namespace="http://tempuri.org/", Order=0)]
        public RejestrujRequestBody Body;

        public RejestrujRequest() {
        }
        
        public RejestrujRequest(RejestrujRequestBody Body) {
            this.Body = Body;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RejestrujRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement xmlDoc;

        public RejestrujRequestBody() {
        }
        
        public RejestrujRequestBody(System.Xml.Linq.XElement xmlDoc) {
            this.xmlDoc = xmlDoc;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RejestrujResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RejestrujResponse", Namespace="http://tempuri.org/", Order=0)]
        public RejestrujResponseBody Body;

        public RejestrujResponse() {
        }
        
        public RejestrujResponse(RejestrujResponseBody Body) {
            this.Body = Body;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RejestrujResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement RejestrujResult;

        public RejestrujResponseBody() {
        }
        
        public RejestrujResponseBody(System.Xml.Linq.XElement RejestrujResult) {
            this.RejestrujResult = RejestrujResult;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ePracownikSoapClient : System.ServiceModel.ClientBase<ePracownikSoap>, ePracownikSoap {
        
        public ePracownikSoapClient() {
        }
        
        public ePracownikSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ePracownikSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ePracownikSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ePracownikSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Optima.Common.Logic.ePracownikService.PobierzDaneResponse Optima.Common.Logic.ePracownikService.ePracownikSoap.PobierzDane(Optima.Common.Logic.ePracownikService.PobierzDaneRequest request) {
            return base.Channel.PobierzDane(request);
        }
        
        public System.Xml.Linq.XElement PobierzDane(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.PobierzDaneRequest inValue = new Optima.Common.Logic.ePracownikService.PobierzDaneRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.PobierzDaneRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            Optima.Common.Logic.ePracownikService.PobierzDaneResponse retVal = ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).PobierzDane(inValue);
            return retVal.Body.PobierzDaneResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.PobierzDaneResponse> Optima.Common.Logic.ePracownikService.ePracownikSoap.PobierzDaneAsync(Optima.Common.Logic.ePracownikService.PobierzDaneRequest request) {
            return base.Channel.PobierzDaneAsync(request);
        }
        
        public System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.PobierzDaneResponse> PobierzDaneAsync(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.PobierzDaneRequest inValue = new Optima.Common.Logic.ePracownikService.PobierzDaneRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.PobierzDaneRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            return ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).PobierzDaneAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyResponse Optima.Common.Logic.ePracownikService.ePracownikSoap.ZakupOkresPlatny(Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest request) {
            return base.Channel.ZakupOkresPlatny(request);
        }
        
        public System.Xml.Linq.XElement ZakupOkresPlatny(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest inValue = new Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyResponse retVal = ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).ZakupOkresPlatny(inValue);
            return retVal.Body.ZakupOkresPlatnyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyResponse> Optima.Common.Logic.ePracownikService.ePracownikSoap.ZakupOkresPlatnyAsync(Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest request) {
            return base.Channel.ZakupOkresPlatnyAsync(request);
        }
        
        public System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyResponse> ZakupOkresPlatnyAsync(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest inValue = new Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.ZakupOkresPlatnyRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            return ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).ZakupOkresPlatnyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Optima.Common.Logic.ePracownikService.RejestrujResponse Optima.Common.Logic.ePracownikService.ePracownikSoap.Rejestruj(Optima.Common.Logic.ePracownikService.RejestrujRequest request) {
            return base.Channel.Rejestruj(request);
        }
        
        public System.Xml.Linq.XElement Rejestruj(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.RejestrujRequest inValue = new Optima.Common.Logic.ePracownikService.RejestrujRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.RejestrujRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            Optima.Common.Logic.ePracownikService.RejestrujResponse retVal = ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).Rejestruj(inValue);
            return retVal.Body.RejestrujResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.RejestrujResponse> Optima.Common.Logic.ePracownikService.ePracownikSoap.RejestrujAsync(Optima.Common.Logic.ePracownikService.RejestrujRequest request) {
            return base.Channel.RejestrujAsync(request);
        }
        
        public System.Threading.Tasks.Task<Optima.Common.Logic.ePracownikService.RejestrujResponse> RejestrujAsync(System.Xml.Linq.XElement xmlDoc) {
            Optima.Common.Logic.ePracownikService.RejestrujRequest inValue = new Optima.Common.Logic.ePracownikService.RejestrujRequest();
            inValue.Body = new Optima.Common.Logic.ePracownikService.RejestrujRequestBody();
            inValue.Body.xmlDoc = xmlDoc;
            return ((Optima.Common.Logic.ePracownikService.ePracownikSoap)(this)).RejestrujAsync(inValue);
        }
    }
}
