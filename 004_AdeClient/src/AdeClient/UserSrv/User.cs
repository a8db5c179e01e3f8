// The client proxy of the exchange service's User.asmx, in the form wsdl.exe generates it (the generated file is
// missing; its enums are in UserSrv.cs): the operations, headers and types this library calls. The address is the
// setting AdeClient_UserSrv_User.
namespace AdeClient.UserSrv {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserSoap", Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class User : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private OperatorHeader operatorHeaderValueField;
        
        private MessageHeader messageHeaderValueField;
        
        private OriginatingDivisionHeader originatingDivisionHeaderValueField;
        
        /// <remarks/>
        public User() {
            this.Url = global::AdeClient.Properties.Settings.Default.AdeClient_UserSrv_User;
        }
        
        public OperatorHeader OperatorHeaderValue {
            get { return this.operatorHeaderValueField; }
            set { this.operatorHeaderValueField = value; }
        }
        
        public MessageHeader MessageHeaderValue {
            get { return this.messageHeaderValueField; }
            set { this.messageHeaderValueField = value; }
        }
        
        public OriginatingDivisionHeader OriginatingDivisionHeaderValue {
            get { return this.originatingDivisionHeaderValueField; }
            set { this.originatingDivisionHeaderValueField = value; }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/Login", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Login(int accountId, string password, string operatorName) {
            this.Invoke("Login", new object[] {
                        accountId,
                        password,
                        operatorName});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetAccountDivisions", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DivisionInfo[] GetAccountDivisions(int accountId) {
            object[] results = this.Invoke("GetAccountDivisions", new object[] {
                        accountId});
            return ((DivisionInfo[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetDivision", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DivisionInfo GetDivision(int divisionId) {
            object[] results = this.Invoke("GetDivision", new object[] {
                        divisionId});
            return ((DivisionInfo)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/StartMessageToDivisions", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long StartMessageToDivisions(int[] divisions) {
            object[] results = this.Invoke("StartMessageToDivisions", new object[] {
                        divisions});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/StartMessageToEmail", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long StartMessageToEmail(string address) {
            object[] results = this.Invoke("StartMessageToEmail", new object[] {
                        address});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/AppendChunk", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AppendChunk(long messageId, long position, byte[] chunk) {
            this.Invoke("AppendChunk", new object[] {
                        messageId,
                        position,
                        chunk});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/EndMessage", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndMessage(long messageId, byte[] checksum) {
            this.Invoke("EndMessage", new object[] {
                        messageId,
                        checksum});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/ListMessages", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageInfo[] ListMessages(MessageDirection direction, MessageStatus status) {
            object[] results = this.Invoke("ListMessages", new object[] {
                        direction,
                        status});
            return ((MessageInfo[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetMessageInformation", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageInfo GetMessageInformation(long messageId) {
            object[] results = this.Invoke("GetMessageInformation", new object[] {
                        messageId});
            return ((MessageInfo)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetChunk", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetChunk(long messageId, int position, int length) {
            object[] results = this.Invoke("GetChunk", new object[] {
                        messageId,
                        position,
                        length});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/MarkMessageReceived", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MarkMessageReceived(long messageId) {
            this.Invoke("MarkMessageReceived", new object[] {
                        messageId});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/MarkMessageDeleted", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MarkMessageDeleted(long messageId) {
            this.Invoke("MarkMessageDeleted", new object[] {
                        messageId});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetMessageReceptionStatus", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageReceptionItem[] GetMessageReceptionStatus(long messageId) {
            object[] results = this.Invoke("GetMessageReceptionStatus", new object[] {
                        messageId});
            return ((MessageReceptionItem[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("OperatorHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MessageHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("OriginatingDivisionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/CheckNIP", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckNIP(string nip, long messageId, string division) {
            object[] results = this.Invoke("CheckNIP", new object[] {
                        nip,
                        messageId,
                        division});
            return ((bool)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class DivisionInfo {
        
        private int idField;
        
        private string symbolField;
        
        private string certificateField;
        
        /// <remarks/>
        public int Id {
            get { return this.idField; }
            set { this.idField = value; }
        }
        
        /// <remarks/>
        public string Symbol {
            get { return this.symbolField; }
            set { this.symbolField = value; }
        }
        
        /// <remarks/>
        public string Certificate {
            get { return this.certificateField; }
            set { this.certificateField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class MessageInfo {
        
        private long idField;
        
        private string fromField;
        
        private string toField;
        
        private string typeField;
        
        private string operatorField;
        
        private long sizeField;
        
        private System.DateTime dateField;
        
        private MessageDirection directionField;
        
        private MessageStatus statusField;
        
        /// <remarks/>
        public long Id {
            get { return this.idField; }
            set { this.idField = value; }
        }
        
        /// <remarks/>
        public string From {
            get { return this.fromField; }
            set { this.fromField = value; }
        }
        
        /// <remarks/>
        public string To {
            get { return this.toField; }
            set { this.toField = value; }
        }
        
        /// <remarks/>
        public string Type {
            get { return this.typeField; }
            set { this.typeField = value; }
        }
        
        /// <remarks/>
        public string Operator {
            get { return this.operatorField; }
            set { this.operatorField = value; }
        }
        
        /// <remarks/>
        public long Size {
            get { return this.sizeField; }
            set { this.sizeField = value; }
        }
        
        /// <remarks/>
        public System.DateTime Date {
            get { return this.dateField; }
            set { this.dateField = value; }
        }
        
        /// <remarks/>
        public MessageDirection Direction {
            get { return this.directionField; }
            set { this.directionField = value; }
        }
        
        /// <remarks/>
        public MessageStatus Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class MessageReceptionItem {
        
        private string divisionSymbolField;
        
        private System.DateTime dateField;
        
        private string operatorField;
        
        private MessageStatus statusField;
        
        /// <remarks/>
        public string DivisionSymbol {
            get { return this.divisionSymbolField; }
            set { this.divisionSymbolField = value; }
        }
        
        /// <remarks/>
        public System.DateTime Date {
            get { return this.dateField; }
            set { this.dateField = value; }
        }
        
        /// <remarks/>
        public string Operator {
            get { return this.operatorField; }
            set { this.operatorField = value; }
        }
        
        /// <remarks/>
        public MessageStatus Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/", IsNullable=false)]
    public partial class OperatorHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string nameField;
        
        /// <remarks/>
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/", IsNullable=false)]
    public partial class MessageHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string suffixField;
        
        /// <remarks/>
        public string Suffix {
            get { return this.suffixField; }
            set { this.suffixField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/", IsNullable=false)]
    public partial class OriginatingDivisionHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string divisionSymbolField;
        
        private int accountIdField;
        
        /// <remarks/>
        public string DivisionSymbol {
            get { return this.divisionSymbolField; }
            set { this.divisionSymbolField = value; }
        }
        
        /// <remarks/>
        public int AccountId {
            get { return this.accountIdField; }
            set { this.accountIdField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckNIPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckNIPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAccountDivisionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountDivisionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DivisionInfo[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DivisionInfo[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetChunkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetChunkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDivisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDivisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DivisionInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DivisionInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessageInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessageInformationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public MessageInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MessageInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessageReceptionStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessageReceptionStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public MessageReceptionItem[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MessageReceptionItem[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ListMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ListMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public MessageInfo[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MessageInfo[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RenewCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RenewCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StartMessageToDivisionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StartMessageToDivisionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public long Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StartMessageToEmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StartMessageToEmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public long Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[0]));
            }
        }
    }
}
