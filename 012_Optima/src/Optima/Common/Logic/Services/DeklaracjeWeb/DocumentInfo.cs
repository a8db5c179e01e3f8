/*
 * Holds the state of one declaration exchange with the web form: declaration type, token, system
 * type, flags and data models. It builds query strings and URLs from that state. It also parses
 * the JSON the form sends back into DTOs, keeping the filled-form result in DesktopReturnData and
 * the other actions in ActionsList. SetDeklarationType must run before Document, Version or any
 * URL that uses them is read, because those members read the stored type directly.
 */
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services.DeklaracjeWeb.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    public class DocumentInfo
    {
        /// <summary>
        /// Starts as an empty instance so that setResultAction can call its Deserialize before any
        /// data has arrived.
        /// </summary>
        DesktopReturnDataDto _desktopReturnData = new DesktopReturnDataDto();
        /// <summary>
        /// These two instances are only used as templates, so Deserialize produces objects of their
        /// types.
        /// </summary>
        DesktopReturnDataMailDto _desktopReturnDataMail = new DesktopReturnDataMailDto();
        DesktopReturnDataNavigationDto _desktopReturnDataNavigation = new DesktopReturnDataNavigationDto();
        private static log4net.ILog _logger = null;
        /// <summary>
        /// Stored as 1 or 0, set from the constructor's boolean.
        /// </summary>
        int _instantSubmit;
        string _printerName;
        string _filePath;
        bool _readOnly;
        NavigationButtons _navigationButtons;
        bool _documentChanged;
        public int InstantSubmit
        {
            get => _instantSubmit;
            set => _instantSubmit = value;
        }
        public string PrinterName
        {
            get => _printerName;
            set => _printerName = value;
        }
        public string FilePath
        {
            get => _filePath;
            set => _filePath = value;
        }
        public bool ReadOnly
        {
            get => _readOnly;
            set => _readOnly = value;
        }
        public NavigationButtons NavigationButtons
        {
            get => _navigationButtons;
            set => _navigationButtons = value;
        }
        public DesktopReturnDataDto DesktopReturnData
        {
            get => _desktopReturnData;
            set => _desktopReturnData = value;
        }

        /// <summary>
        /// Filled by setResultAction with the mail and navigation actions from the last response;
        /// it is cleared at the start of each parse.
        /// </summary>
        List<IDesktopReturnDataDto> _actionsList = new List<IDesktopReturnDataDto>();
        public List<IDesktopReturnDataDto> ActionsList
        {
            get => _actionsList;
            set => _actionsList = value;
        }
        /// <summary>
        /// Null input leaves the current value unchanged. An empty string makes Deserialize return
        /// null, and DesktopReturnData then becomes null.
        /// </summary>
        public void SetDesktopReturnData(object _value)
        {
            if (_value != null)
            {
                DesktopReturnData = DesktopReturnData.Deserialize(_value.ToString()) as DesktopReturnDataDto;
            }
        }
        /// <summary>
        /// Returns an empty string for null input; otherwise it returns the JSON text of the
        /// filled-form action, if there is one.
        /// </summary>
        public string SetActionsDesktopReturnData(object _value)
        {
            return _value != null ? setResultAction(_value) : string.Empty;
        }
        /// <summary>
        /// Each array element is parsed twice: first as DesktopReturnDataDto to read ActionType,
        /// then as the concrete DTO for that action. For the input [] it returns an empty string
        /// and leaves ActionsList empty. Elements with other action types are ignored.
        /// </summary>
        private string setResultAction(object _jvalue)
        {
            string result = string.Empty;
            ActionsList.Clear();
            var tabResulAction = DesktopReturnData.DeserializeArray(_jvalue.ToString());
            foreach (var item in tabResulAction)
            {
                var resultAction = DesktopReturnData.Deserialize(item.ToString()) as DesktopReturnDataDto;
                switch (resultAction.ActionType)
                {
                    case DesktopReturnDataActionType.GetFilledForm:
                        // If several GetFilledForm elements arrive, the last one sets both the
                        // returned text and DesktopReturnData.
                        result = item.ToString();
                        DesktopReturnData = resultAction;
                        break;
                    case DesktopReturnDataActionType.SendMail:
                        ActionsList.Add(_desktopReturnDataMail.Deserialize(item.ToString()) as DesktopReturnDataMailDto);
                        break;
                    case DesktopReturnDataActionType.NavigateToDeclaration:
                        ActionsList.Add(_desktopReturnDataNavigation.Deserialize(item.ToString()) as DesktopReturnDataNavigationDto);
                        break;
                    default:
                        break;
                }
            }
            return result;
        }
        public static log4net.ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = log4net.LogManager.GetLogger(typeof(DeklaracjaWeb));
                }
                return _logger;
            }
        }
        /// <summary>
        /// Defaults the system to OPTIMA and marks the form definition as not valid until a
        /// declaration type has been set.
        /// </summary>
        public DocumentInfo(bool _instantSubmit)
        {
            System = DefautSystemName;
            FormDefinitionOK = false;
            InstantSubmit = _instantSubmit ? 1 : 0;
        }
        DeklarationType _deklarationType;
        /// <summary>
        /// Marks the definition as valid only when the new type and version match the previous
        /// ones. Setting (17,31) and then (17,31) again gives true; switching to (17,32) gives
        /// false, and so does the first call.
        /// </summary>
        public void SetDeklarationType(DeklarationType _deklarationType)
        {
            FormDefinitionOK = !IsChangedDeklarationType(_deklarationType);
            this._deklarationType = _deklarationType;
        }
        /// <summary>
        /// With no previous type, any type counts as changed.
        /// </summary>
        private bool IsChangedDeklarationType(DeklarationType _deklarationType)
        {
            return this._deklarationType != null ? !(this._deklarationType.Type == _deklarationType.Type && this._deklarationType.Version == _deklarationType.Version) : true;
        }
        /// <summary>
        /// Both properties read _deklarationType without a null check, so SetDeklarationType must
        /// have been called first.
        /// </summary>
        public string Document { get { return _deklarationType.TypeAsString; } }
        public int Version { get { return _deklarationType.Version; } }
        SystemType _system;
        public SystemType System { get => _system; set => _system = value; }
        private bool _formDefinitionOK;
        public bool FormDefinitionOK { get => _formDefinitionOK; set => _formDefinitionOK = value; }
        string _token = "";
        string _filledDeclaration;
        /// <summary>
        /// Each assigned value is passed through toNormalize, so a JSON-quoted token is stored
        /// without its surrounding quotes.
        /// </summary>
        public string Token { get => _token; set => _token = toNormalize(value); }
        public string FilledDeclaration { get => _filledDeclaration; set => _filledDeclaration = value; }
        /// <summary>
        /// Removes at most one double quote from each end. For example, "\"abc\"" becomes abc, and
        /// abc\" becomes abc; quotes inside the text are kept.
        /// </summary>
        private string toNormalize(string _value)
        {
            if (_value != string.Empty)
            {
                var n = _value.IndexOf('\"');
                if (n == 0)
                {
                    _value = _value.Substring(n + 1);
                }
                var len = _value.Length;
                // LastIndexOf equals len - 1 only when the last character is a quote.
                if (_value.LastIndexOf('\"') == len - 1)
                {
                    _value = _value.Substring(0, len - 1);
                }
            }
            return _value;
        }
        public bool IsTokenOK()
        {
            // Token starts as an empty string, so this is false until a non-empty value is
            // assigned.
            return Token != string.Empty;
        }
        /// <summary>
        /// Builds a query string without a leading ?, and without escaping. For example, docver
        /// with version 31 gives document=&lt;Document&gt;&amp;formVersion=31. The key, none and
        /// docvertoken types give an empty string, which is still logged.
        /// </summary>
        public string GetUrl(UrlParamType _urlParamType)
        {
            string result = "";
            switch (_urlParamType)
            {
                case UrlParamType.token:
                    result = "token=" + Token;
                    break;
                case UrlParamType.doc:
                    result = "document=" + Document;
                    break;
                case UrlParamType.docver:
                    result = string.Format("document={0}&formVersion={1}", Document, Version);
                    break;
                case UrlParamType.docversys:
                    // The system type is sent as its numeric enum value.
                    result = string.Format("document={0}&formVersion={1}&systemType={2}", Document, Version, (int)System);
                    break;
            }
            Logger.Debug("DocumentInfo::GetUrl()= " + result);
            return result;
        }
        /// <summary>
        /// Appends the query to the given base address. For docvertoken with NavigationButtons
        /// None, the result ends in &amp;Token= with no value. Types not listed return an empty
        /// string, not the base address.
        /// </summary>
        public string GetUrl(string _url, UrlParamType _urlParamType)
        {
            string result = "";
            switch (_urlParamType)
            {
                case UrlParamType.none:
                    result = _url;
                    break;
                case UrlParamType.key:
                    result = _url + "?key=" + Token;
                    break;
                case UrlParamType.token:
                    result = _url + "?token=" + Token;
                    break;
                case UrlParamType.doc:
                    result = _url + "?document=" + Document;
                    break;
                case UrlParamType.docver:
                    result = string.Format("{0}?document={1}&formVersion={2}",
                            _url, Document, Version);
                    break;
                case UrlParamType.docversys:
                    result = string.Format("{0}?document={1}&formVersion={2}&systemType={3}",
                            _url, Document, Version, (int)System);
                    break;
                case UrlParamType.docvertoken:
                    var token = NavigationButtons == NavigationButtons.None ? string.Empty : Token;
                    result = string.Format("{0}?document={1}&formVersion={2}&Token={3}",
                            _url, Document, Version, token);
                    break;
                default:
                    break;
            }
            Logger.Debug("DocumentInfo::GetUrl()= " + result);
            return result;
        }
        DynamicClasser _inputDataModel = null;
        public DynamicClasser InputDataModel
        {
            // Filled lazily. If no declaration type is set yet, InitializeDataModel leaves the
            // field null, so the getter returns null and tries again on the next access.
            get
            {
                if (_inputDataModel == null)
                {
                    InitializeDataModel();
                }
                return _inputDataModel;
            }
            set => _inputDataModel = value;
        }
        public Object OutputDataModel { get; set; } = null;
        public static SystemType DefautSystemName { get { return SystemType.OPTIMA; } }
        public bool IsOutputModelDataOK()
        {
            // The only check made here is that some output object has been assigned.
            return OutputDataModel != null;
        }
        public void InitializeDataModel()
        {
            if (_deklarationType == null)
            {
                return;
            }

            // The new model starts empty; nothing here fills it from the declaration type.
            var _model = new DynamicClasser();

            InputDataModel = _model;
        }

        public Stream GetDeclarationDefinition()
        {
            // Each call wraps the current byte array in a new stream. DeclarationDefinition must
            // be set first, because a MemoryStream cannot be created from null.
            return new MemoryStream(DeclarationDefinition);
        }
        public byte[] DeclarationDefinition { get; set; } = null;

        public bool DocumentChanged { get => _documentChanged; set => _documentChanged = value; }
    }
}
