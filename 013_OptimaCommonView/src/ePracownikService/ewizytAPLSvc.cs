/*
 * Holds two WCF types: PlikStruktury, a serializable data contract with four optional members that
 * raises PropertyChanged when a setter sees a change, and IePracownikClient, a ClientBase proxy.
 * Each proxy operation forwards its arguments unchanged to the channel and returns the service's
 * reply. AktualizujBaze and AktualizujBazeXl return that reply as PlikStruktury. The proxy
 * constructors only choose how the endpoint is configured.
 */
namespace Optima.Common.View.ePracownikService {
    using System.Runtime.Serialization;
    using System;
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="PlikStruktury", Namespace="http://schemas.datacontract.org/2004/07/")]
    [global::System.SerializableAttribute()]
    public partial class PlikStruktury : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps members the contract does not declare, so they can be written back on
        /// re-serialization; NonSerialized keeps it out of binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization accept data that lacks this member, leaving
        /// the default false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IstniejeNowszaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WersjaProgramuField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WersjaStrukturyEPField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZawartoscField;
        
        /// <summary>
        /// Browsable(false) hides the property from designers and property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IstniejeNowsza {
            get {
                return this.IstniejeNowszaField;
            }
            set {
                // Value compared with Equals, so setting the same bool again raises no event.
                if ((this.IstniejeNowszaField.Equals(value) != true)) {
                    this.IstniejeNowszaField = value;
                    this.RaisePropertyChanged("IstniejeNowsza");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string WersjaProgramu {
            get {
                return this.WersjaProgramuField;
            }
            set {
                // Strings are compared by reference: an equal but distinct string instance counts
                // as a change and raises PropertyChanged, while assigning the same instance does
                // not.
                if ((object.ReferenceEquals(this.WersjaProgramuField, value) != true)) {
                    this.WersjaProgramuField = value;
                    this.RaisePropertyChanged("WersjaProgramu");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int WersjaStrukturyEP {
            get {
                return this.WersjaStrukturyEPField;
            }
            set {
                // Setting the same int again raises no event; for example 5 replaced by 5 leaves
                // subscribers untouched.
                if ((this.WersjaStrukturyEPField.Equals(value) != true)) {
                    this.WersjaStrukturyEPField = value;
                    this.RaisePropertyChanged("WersjaStrukturyEP");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Zawartosc {
            get {
                return this.ZawartoscField;
            }
            set {
                if ((object.ReferenceEquals(this.ZawartoscField, value) != true)) {
                    this.ZawartoscField = value;
                    this.RaisePropertyChanged("Zawartosc");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The handler is copied to a local so that a subscriber leaving between the null check
            // and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class IePracownikClient : System.ServiceModel.ClientBase<IePracownik>, IePracownik {
        
        /// <summary>
        /// Endpoint and binding come from the application configuration for the IePracownik
        /// contract.
        /// </summary>
        public IePracownikClient() {
        }
        
        public IePracownikClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// The configuration entry supplies the binding, and the address given here replaces the
        /// configured one.
        /// </summary>
        public IePracownikClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IePracownikClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration file, because both binding and address are supplied in code.
        /// </summary>
        public IePracownikClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Channel is created by ClientBase on first use; service faults and communication failures
        /// surface as exceptions from these calls.
        /// </summary>
        public string ZapiszDaneTekstowe(string xml, bool czyPelna) {
            return base.Channel.ZapiszDaneTekstowe(xml, czyPelna);
        }
        
        public string ZapiszPaczkeTekstowa(string xml, [System.ComponentModel.Localizable(false)] string typ) {
            return base.Channel.ZapiszPaczkeTekstowa(xml, typ);
        }
        
        public string ZapiszDaneBinarne(string xml, bool czyPelna) {
            return base.Channel.ZapiszDaneBinarne(xml, czyPelna);
        }
        
        /// <summary>
        /// The returned PlikStruktury carries IstniejeNowsza, the program and structure versions,
        /// and Zawartosc as deserialized from the reply.
        /// </summary>
        public PlikStruktury AktualizujBaze(string hashWymiany, string wersjaOptima, int wersjaStrukturyEP, bool synchronizacjaDanychBinarnych) {
            return base.Channel.AktualizujBaze(hashWymiany, wersjaOptima, wersjaStrukturyEP, synchronizacjaDanychBinarnych);
        }
        
        public bool SprawdzWersjeBazy(string hashWymiany, string wersjaOptima, int wersjaStrukturyEP) {
            return base.Channel.SprawdzWersjeBazy(hashWymiany, wersjaOptima, wersjaStrukturyEP);
        }
        
        public PlikStruktury AktualizujBazeXl(string hashWymiany, string wersjaXl, int wersjaStruktury) {
            return base.Channel.AktualizujBazeXl(hashWymiany, wersjaXl, wersjaStruktury);
        }
        
        public bool SprawdzWersjeBazyXl(string hashWymiany, string wersjaXl, int wersjaStruktury) {
            return base.Channel.SprawdzWersjeBazyXl(hashWymiany, wersjaXl, wersjaStruktury);
        }
        
        public bool CzyPierwszaSynchronizacja(string hashWymiany, bool typDanych) {
            return base.Channel.CzyPierwszaSynchronizacja(hashWymiany, typDanych);
        }
        
        /// <summary>
        /// SpeedTest_Start and SpeedTest_Stop return nothing; Stop sends back the start timestamp
        /// and a byte payload for the same IP address.
        /// </summary>
        public void SpeedTest_Start(string ipAdres) {
            base.Channel.SpeedTest_Start(ipAdres);
        }
        
        public void SpeedTest_Stop(string ipAdres, System.DateTime startTs, byte[] dane) {
            base.Channel.SpeedTest_Stop(ipAdres, startTs, dane);
        }
    }
}
