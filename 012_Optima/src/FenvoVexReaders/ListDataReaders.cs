using System;
using Optima.Common;
using Optima.Common.DataAccess.Slowniki;
using Optima.Common.DataAccess.FenvoVex;
using Optima.Common.DataAccess.Handel;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;


namespace FenvoVexReaders {
	
	internal class FenvoVexDataReader : Optima.Common.Logic.DataReaders.AdaptingDataReaderBase {
		public FenvoVexDataReader(OptimaContext context) : base(context, (Optima.Common.ProcedureId)24092) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new DZLListaDataProvider(Context.Data);
        }
	}
	
}
namespace KadryPreReaders {
	
	internal class KadryPreDataReader : Optima.Common.Logic.DataReaders.AdaptingDataReaderBase {
		public KadryPreDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PRELista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PREListaDataProvider(Context.Data) { ActualDate = DateTime.Now };
        }
	}
	
}
namespace Optima.Common.Logic.DataReaders.Handel {
	
	public class BOListaDataReader : AdaptingDataReaderBase {
		public BOListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.BOLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new BOListaDataProvider(Context.Data);
        }
	}
	
	public class FaListaDataReader : AdaptingDataReaderBase {
		public FaListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.FaLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new FaListaDataProvider(Context.Data);
        }
	}
	
	public class FRRListaDataReader : AdaptingDataReaderBase {
		public FRRListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.FRRLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new FRRListaDataProvider(Context.Data);
        }
	}
	
	public class FWSListaDataReader : AdaptingDataReaderBase {
		public FWSListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.FWSLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new FWSListaDataProvider(Context.Data);
        }
	}
	
	public class FWZListaDataReader : AdaptingDataReaderBase {
		public FWZListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.FWZLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new FWZListaDataProvider(Context.Data);
        }
	}
	
	public class FZListaDataReader : AdaptingDataReaderBase {
		public FZListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.FZLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new FZListaDataProvider(Context.Data);
        }
	}
	
	public class KntListaDataReader : AdaptingDataReaderBase {
		public KntListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.KntLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new KntListaDataProviderWiNi(Context.Data, false, new PlatnosciNierozliczoneFilterValues(Context.Data.ServerType), Context.Slowniki.StatusyKontrahenta);
        }
	}
	
	public class MagListaDataReader : AdaptingDataReaderBase {
		public MagListaDataReader(OptimaContext context) : base(context, (Optima.Common.ProcedureId)29055) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new MagListaDataProvider(Context.Data);
        }
	}
	
	public class MMListaDataReader : AdaptingDataReaderBase {
		public MMListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.MMLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new MMListaDataProvider(Context.Data);
        }
	}
	
	public class PAListaDataReader : AdaptingDataReaderBase {
		public PAListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PALista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PAListaDataProvider(Context.Data);
        }
	}
	
	public class PFListaDataReader : AdaptingDataReaderBase {
		public PFListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PFLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PFListaDataProvider(Context.Data);
        }
	}
	
	public class PIListaDataReader : AdaptingDataReaderBase {
		public PIListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PILista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PIListaDataProvider(Context.Data);
        }
	}
	
	public class PKAListaDataReader : AdaptingDataReaderBase {
		public PKAListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PKALista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PKAListaDataProvider(Context.Data);
        }
	}
	
	public class PWListaDataReader : AdaptingDataReaderBase {
		public PWListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PWLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PWListaDataProvider(Context.Data);
        }
	}
	
	public class PWPListaDataReader : AdaptingDataReaderBase {
		public PWPListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PWPLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PWPListaDataProvider(Context.Data);
        }
	}
	
	public class PZListaDataReader : AdaptingDataReaderBase {
		public PZListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.PZLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new PZListaDataProvider(Context.Data);
        }
	}
	
	public class ROListaDataReader : AdaptingDataReaderBase {
		public ROListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.ROLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new ROListaDataProvider(Context.Data);
        }
	}
	
	public class RWListaDataReader : AdaptingDataReaderBase {
		public RWListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.RWLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new RWListaDataProvider(Context.Data);
        }
	}
	
	public class RWSListaDataReader : AdaptingDataReaderBase {
		public RWSListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.RWSLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new RWSListaDataProvider(Context.Data);
        }
	}
	
	public class TFListaDataReader : AdaptingDataReaderBase {
		public TFListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.TFLista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new TFListaDataProvider(Context.Data);
        }
	}
	
	public class TwGListaDataReader : AdaptingDataReaderBase {
		public TwGListaDataReader(OptimaContext context) : base(context, (Optima.Common.ProcedureId)25085) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new TwGListaDataProvider(Context.Data);
        }
	}
	
	public class WKAListaDataReader : AdaptingDataReaderBase {
		public WKAListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.WKALista) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new WKAListaDataProvider(Context.Data);
        }
	}
	
	public class WZListaDataReader : AdaptingDataReaderBase {
		public WZListaDataReader(OptimaContext context) : base(context, (Optima.Common.ProcedureId)25021) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new WZListaDataProvider(Context.Data);
        }
	}
	
	public class ZasListaDataReader : AdaptingDataReaderBase {
		public ZasListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.ZasListaGridview) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new ZasListaDataProvider(Context.Data, Context.GetDateTime(), false);
        }
	}
	
	public class ZDListaDataReader : AdaptingDataReaderBase {
		public ZDListaDataReader(OptimaContext context) : base(context, Optima.Common.ProcedureId.ZDListaGridview) {
        }
		protected override Optima.Common.DataAccess.IAdaptableDataProvider CreateDataProviderCore() {
            return new ZDListaDataProvider(Context.Data, false);
        }
	}
	
}
namespace Optima.Common.Logic.DaneOsobowe {
	
	public class AdministratorDanychOsobowychService {
		
		private readonly ConfigAccess _configAccess;
		
		private readonly Optima.Common.Helpers.StringHelper _stringHelper;
		
		public AdministratorDanychOsobowychService(ConfigAccess configAccess) {
        _stringHelper = new Optima.Common.Helpers.StringHelper();
        _configAccess = configAccess;
		}
		
		public void UpdateFromFirm() {
            if (_configAccess.GetBoolValue("DaneOsoboweAdministratorPrzepisujZPieczatki")) {
                string name = GetAdministratorName();
                string country = _configAccess.GetValue("F_PieczatkaKraj");
                string city = _configAccess.GetValue("F_PieczatkaMiejscowosc");
                string postOffice = _configAccess.GetValue("F_PieczatkaPoczta");
                string postalCode = _configAccess.GetValue("F_PieczatkaKodP");
                string street = _configAccess.GetValue("F_PieczatkaUlica");
                string houseNumber = _configAccess.GetValue("F_PieczatkaNrDomu");
                string apartmentNumber = _configAccess.GetValue("F_PieczatkaNrLokalu");
                string phone = _configAccess.GetValue("F_PieczatkaTelefon");
                string email = _configAccess.GetValue("F_PieczatkaEmail");
                _configAccess.SetValue("DaneOsoboweAdministratorNazwa", name);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresKraj", country);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresMiasto", city);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresPoczta", postOffice);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresKodPocztowy", postalCode);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresUlica", street);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresNrDomu", houseNumber);
                _configAccess.SetValue("DaneOsoboweAdministratorAdresNrLokalu", apartmentNumber);
                _configAccess.SetValue("DaneOsoboweAdministratorTelefon", phone);
                _configAccess.SetValue("DaneOsoboweAdministratorEMail", email);
            }
        }
		
		public string GetAdministratorName() {
            string line1 = _configAccess.GetValue("F_PieczatkaNazwa_1");
            string line2 = _configAccess.GetValue("F_PieczatkaNazwa_2");
            string line3 = _configAccess.GetValue("F_PieczatkaNazwa_3");
            return _stringHelper.JoinNonEmpty(Environment.NewLine, new string[] { line1, line2, line3 });
        }
	}
	
}
namespace Optima.Common.Logic.IWDService {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Runtime.Serialization.DataContractAttribute(Name="IsExchangeActivatedRequest", Namespace="http://www.dalnerix.pl/cdn/")]
	public class IsExchangeActivatedRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		
		[System.NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string NumerKluczaField;
		
		private int BiuroKlientIDField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string AdresIPField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BiuroPINField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BiuroNIPField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BiuroOddzialField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string KlientNIPField;
		
		private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
			get {
				return this.extensionDataField;
			}
			set {
				this.extensionDataField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string NumerKlucza {
			get {
				return this.NumerKluczaField;
			}
			set {
				if ((object.ReferenceEquals(this.NumerKluczaField, value) != true)) {
					this.NumerKluczaField = value;
					this.RaisePropertyChanged("NumerKlucza");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
		public int BiuroKlientID {
			get {
				return this.BiuroKlientIDField;
			}
			set {
				if ((this.BiuroKlientIDField.Equals(value) != true)) {
					this.BiuroKlientIDField = value;
					this.RaisePropertyChanged("BiuroKlientID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string AdresIP {
			get {
				return this.AdresIPField;
			}
			set {
				if ((object.ReferenceEquals(this.AdresIPField, value) != true)) {
					this.AdresIPField = value;
					this.RaisePropertyChanged("AdresIP");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string BiuroPIN {
			get {
				return this.BiuroPINField;
			}
			set {
				if ((object.ReferenceEquals(this.BiuroPINField, value) != true)) {
					this.BiuroPINField = value;
					this.RaisePropertyChanged("BiuroPIN");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
		public string BiuroNIP {
			get {
				return this.BiuroNIPField;
			}
			set {
				if ((object.ReferenceEquals(this.BiuroNIPField, value) != true)) {
					this.BiuroNIPField = value;
					this.RaisePropertyChanged("BiuroNIP");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public string BiuroOddzial {
			get {
				return this.BiuroOddzialField;
			}
			set {
				if ((object.ReferenceEquals(this.BiuroOddzialField, value) != true)) {
					this.BiuroOddzialField = value;
					this.RaisePropertyChanged("BiuroOddzial");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
		public string KlientNIP {
			get {
				return this.KlientNIPField;
			}
			set {
				if ((object.ReferenceEquals(this.KlientNIPField, value) != true)) {
					this.KlientNIPField = value;
					this.RaisePropertyChanged("KlientNIP");
				}
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
			add {
				System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = this.PropertyChangedField;
				System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler2;
				do {
					PropertyChangedHandler2 = PropertyChangedHandler;
					System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(PropertyChangedHandler2, value)));
					PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, PropertyChangedHandler3, PropertyChangedHandler2);
				}
				while ((object)PropertyChangedHandler != (object)PropertyChangedHandler2);
			}
			remove {
				System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = this.PropertyChangedField;
				System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler2;
				do {
					PropertyChangedHandler2 = PropertyChangedHandler;
					System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(PropertyChangedHandler2, value)));
					PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, PropertyChangedHandler3, PropertyChangedHandler2);
				}
				while ((object)PropertyChangedHandler != (object)PropertyChangedHandler2);
			}
		}
		
		protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public class CzyWymianaAktywnaRequest {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="CzyWymianaAktywna", Namespace="http://www.dalnerix.pl/cdn/", Order=0)]
		public Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequestBody Body;
		
		public CzyWymianaAktywnaRequest() {
		}
		
		public CzyWymianaAktywnaRequest(Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequestBody Body) {
			this.Body = Body;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.dalnerix.pl/cdn/")]
	public class CzyWymianaAktywnaRequestBody {
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public Optima.Common.Logic.IWDService.IsExchangeActivatedRequest dane;
		
		public CzyWymianaAktywnaRequestBody() {
		}
		
		public CzyWymianaAktywnaRequestBody(Optima.Common.Logic.IWDService.IsExchangeActivatedRequest dane) {
			this.dane = dane;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public class CzyWymianaAktywnaResponse {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="CzyWymianaAktywnaResponse", Namespace="http://www.dalnerix.pl/cdn/", Order=0)]
		public Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponseBody Body;
		
		public CzyWymianaAktywnaResponse() {
		}
		
		public CzyWymianaAktywnaResponse(Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponseBody Body) {
			this.Body = Body;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.dalnerix.pl/cdn/")]
	public class CzyWymianaAktywnaResponseBody {
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public System.Xml.Linq.XElement CzyWymianaAktywnaResult;
		
		public CzyWymianaAktywnaResponseBody() {
		}
		
		public CzyWymianaAktywnaResponseBody(System.Xml.Linq.XElement CzyWymianaAktywnaResult) {
			this.CzyWymianaAktywnaResult = CzyWymianaAktywnaResult;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class WDSoapClient : System.ServiceModel.ClientBase<IWDSoap>, IWDSoap {
		
		public WDSoapClient() {
		}
		
		public WDSoapClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
		}
		
		public WDSoapClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public WDSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public WDSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponse Optima.Common.Logic.IWDService.IWDSoap.CzyWymianaAktywna(Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest request) {
			return base.Channel.CzyWymianaAktywna(request);
		}
		
		public System.Xml.Linq.XElement CzyWymianaAktywna(Optima.Common.Logic.IWDService.IsExchangeActivatedRequest dane) {
			Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest inValue = new Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest();
			inValue.Body = new Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequestBody();
			inValue.Body.dane = dane;
			Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponse retVal = ((Optima.Common.Logic.IWDService.IWDSoap)(this)).CzyWymianaAktywna(inValue);
			return retVal.Body.CzyWymianaAktywnaResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponse> Optima.Common.Logic.IWDService.IWDSoap.CzyWymianaAktywnaAsync(Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest request) {
			return base.Channel.CzyWymianaAktywnaAsync(request);
		}
		
		public System.Threading.Tasks.Task<Optima.Common.Logic.IWDService.CzyWymianaAktywnaResponse> CzyWymianaAktywnaAsync(Optima.Common.Logic.IWDService.IsExchangeActivatedRequest dane) {
			Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest inValue = new Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequest();
			inValue.Body = new Optima.Common.Logic.IWDService.CzyWymianaAktywnaRequestBody();
			inValue.Body.dane = dane;
			return ((Optima.Common.Logic.IWDService.IWDSoap)(this)).CzyWymianaAktywnaAsync(inValue);
		}
	}
}
namespace Optima.Common.Logic.ePracownikService {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public class PobierzDaneRequest {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="PobierzDane", Namespace="http://tempuri.org/", Order=0)]
		public Optima.Common.Logic.ePracownikService.PobierzDaneRequestBody Body;
		
		public PobierzDaneRequest() {
		}
		
		public PobierzDaneRequest(Optima.Common.Logic.ePracownikService.PobierzDaneRequestBody Body) {
			this.Body = Body;
		}
	}
}
