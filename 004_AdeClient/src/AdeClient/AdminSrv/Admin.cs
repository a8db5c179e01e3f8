// The client proxy of the exchange service's Admin.asmx, in the form wsdl.exe generates it (the generated file is
// missing): the operations and types this library calls. The address is the setting AdeClient_AdminSrv_Admin.
namespace AdeClient.AdminSrv {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AdminSoap", Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class Admin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Admin() {
            this.Url = global::AdeClient.Properties.Settings.Default.AdeClient_AdminSrv_Admin;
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/CreateAccount", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateAccount(AccountInfo account) {
            this.Invoke("CreateAccount", new object[] {
                        account});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/ChangePassword", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ChangePassword(string newPassword) {
            this.Invoke("ChangePassword", new object[] {
                        newPassword});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/GetDivisions", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DivisionInfo[] GetDivisions() {
            object[] results = this.Invoke("GetDivisions", new object[0]);
            return ((DivisionInfo[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/SubmitDivision", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SubmitDivision(DivisionInfo division) {
            object[] results = this.Invoke("SubmitDivision", new object[] {
                        division});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/SelectDivision", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SelectDivision(int divisionId, string certificateRequest) {
            object[] results = this.Invoke("SelectDivision", new object[] {
                        divisionId,
                        certificateRequest});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.erp.vendor.example/ade_v1_1/SetPermissions", RequestNamespace="https://www.erp.vendor.example/ade_v1_1/", ResponseNamespace="https://www.erp.vendor.example/ade_v1_1/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPermissions(int divisionId, PermissionInfo[] permissions) {
            this.Invoke("SetPermissions", new object[] {
                        divisionId,
                        permissions});
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class AccountInfo {
        
        private int idField;
        
        private string passwordField;
        
        private string pinField;
        
        /// <remarks/>
        public int Id {
            get { return this.idField; }
            set { this.idField = value; }
        }
        
        /// <remarks/>
        public string Password {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }
        
        /// <remarks/>
        public string Pin {
            get { return this.pinField; }
            set { this.pinField = value; }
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
        
        private string nameField;
        
        private string streetField;
        
        private string cityField;
        
        private string postalCodeField;
        
        private string voivodshipSymbolField;
        
        private bool activeField;
        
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
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
        
        /// <remarks/>
        public string Street {
            get { return this.streetField; }
            set { this.streetField = value; }
        }
        
        /// <remarks/>
        public string City {
            get { return this.cityField; }
            set { this.cityField = value; }
        }
        
        /// <remarks/>
        public string PostalCode {
            get { return this.postalCodeField; }
            set { this.postalCodeField = value; }
        }
        
        /// <remarks/>
        public string VoivodshipSymbol {
            get { return this.voivodshipSymbolField; }
            set { this.voivodshipSymbolField = value; }
        }
        
        /// <remarks/>
        public bool Active {
            get { return this.activeField; }
            set { this.activeField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.erp.vendor.example/ade_v1_1/")]
    public partial class PermissionInfo {
        
        private int accountFromField;
        
        private string permissionTypeField;
        
        /// <remarks/>
        public int AccountFrom {
            get { return this.accountFromField; }
            set { this.accountFromField = value; }
        }
        
        /// <remarks/>
        public string PermissionType {
            get { return this.permissionTypeField; }
            set { this.permissionTypeField = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDivisionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDivisionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public partial class SelectDivisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SelectDivisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public partial class SubmitDivisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SubmitDivisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}
