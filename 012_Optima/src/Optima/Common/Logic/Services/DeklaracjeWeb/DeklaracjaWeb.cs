/*
 * Drives one tax declaration form through a local web client from a COM host, and exposes the
 * results the client returns. Each public action (Add, Edit, Recalculate, Correction, Preview,
 * Print, Export, GeneratXmlEDeclaration) blocks on a private async method. Each such method runs
 * Initialize, then sends the form definition once, then registers or requests the form through
 * DeklaracjeHttpClient. The interactive flows then poll GetAction once a second, hand any returned
 * actions to ActionInOptimaObject, and stop when the declaration leaves InProgress or Cancel sets
 * the flag. All state lives in one lazily created DocumentInfo, which the result properties
 * deserialize on every read.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using Optima.Common.Logic.Services.DeklaracjeWeb.Common;
using Optima.Common.Logic.Properties;
using System.Diagnostics;
using System.Reflection;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    /// <summary>
    /// The class is registered for COM under this ProgId. With ClassInterfaceType.None, only
    /// IDeklaracjaWeb is exposed as its interface, and events are raised through the
    /// DeklaracjaWebEvents source interface.
    /// </summary>
    [Guid("DDD35494-2AFE-4C1C-B302-239C4D2A161B")]
    [ProgId("Optima.DeklaracjaWeb")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IDeklaracjaWeb))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(DeklaracjaWebEvents))]
    public class DeklaracjaWeb : IDeklaracjaWeb
    {
        /// <summary>
        /// Set by the DeclarationDefinition setter and by Add. Add logs the seconds since this time
        /// as calculation time, and then again as sending time. If it was never set, it holds
        /// DateTime.MinValue and the logged span is very large.
        /// </summary>
        private DateTime _lastActionTime;
        /// <summary>
        /// Every IsRunning call passes the negation of this flag, so while it is true they pass
        /// false.
        /// </summary>
        private bool _startWebClientProcess = true; //Try to start localweb client process
        /// <summary>
        /// While false, Initialize skips KillZombies.
        /// </summary>
        private bool _killWebClientProcess = false; //Try to kill localweb client process
        private bool _openInBrowser = false; // otwieramy w podglądzie przegladarki po wyslaniu



        /// <summary>
        /// Final DeclarationState of the last interactive flow as an int, 2 after Cancel, and reset
        /// to 0 by every Initialize.
        /// </summary>
        private int _result = 0;
        /// <summary>
        /// Polling loops repeat while this is false. Initialize clears it at the start of every
        /// flow, so a Cancel issued before a flow starts has no effect; only a Cancel during
        /// polling ends the loop.
        /// </summary>
        private bool _canceled = false;
        /// <summary>
        /// Created on first read by the DeklarationType property and replaced by
        /// SetDeklarationType.
        /// </summary>
        private DeklarationType _declarationType = null;
        /// <summary>
        /// Created on first read by the DocumentInfo property, with the InstantSubmit flag current
        /// at that moment.
        /// </summary>
        private DocumentInfo _documentInfo = null;
        private bool _showUserInterface = false;
        /// <summary>
        /// Any nonzero value counts as true when DocumentInfo is constructed.
        /// </summary>
        private int _instantSubmit = 0;
        /// <summary>
        /// Only AddAsync uses this; 0 or a negative value means no limit on polls.
        /// </summary>
        private int _maxTryToGetFilledForm = 0;
        /// <summary>
        /// Receives the actions the web client returns and supplies the navigation flag and token
        /// sent with the form definition. When null, RunActions does nothing.
        /// </summary>
        private IDeklaracjaWebActionObject _actionInOptimaObject = null;
        private log4net.ILog _logger = null;

        public bool ShowUserInterface { get { return _showUserInterface; } set { _showUserInterface = value; } }
        public bool Calceled { get { return _canceled; } set { _canceled = value; } }
        /// <summary>
        /// C# evaluates the DocumentInfo receiver first. If DocumentInfo does not exist yet, it is
        /// built while _instantSubmit still holds the old value; the new value is then stored in
        /// both places.
        /// </summary>
        public int InstantSubmit { get { return _instantSubmit; } set { DocumentInfo.InstantSubmit = _instantSubmit = value; } }
        public bool DocumentChanged { get { return DocumentInfo.DocumentChanged; } set { DocumentInfo.DocumentChanged = value; } }
        /// <summary>
        /// Reading serialises the current input model; writing re-initialises the whole model from
        /// the given JSON rather than merging into it.
        /// </summary>
        public string InputDataJson { get { return DocumentInfo.InputDataModel.JString; } set { DocumentInfo.InputDataModel.Initialize(value); } }
        /// <summary>
        /// Returns an empty string when there is no input model. Because the DocumentInfo getter
        /// creates the object on demand, the null checks only matter after the DocumentInfo setter
        /// has been given null.
        /// </summary>
        public string InputDataHash
        {
            get
            {
                var hash = "";
                if (DocumentInfo != null)
                    if (DocumentInfo?.InputDataModel != null)
                        hash = DocumentInfo.InputDataModel.GetHash();
                Logger.Debug($"DeklaracjaWeb::InputDataHash = {hash}");
                return hash;
            }
        }
        public int MaxTryToGetFilledForm { get { return _maxTryToGetFilledForm; } set { _maxTryToGetFilledForm = value; } }
        public IDeklaracjaWebActionObject ActionInOptimaObject { get { return _actionInOptimaObject; } set { _actionInOptimaObject = value; } }

        public int Result { get { return _result; } set { _result = value; } }

        // konstruktor musi istnieć, to nie VBA
        public DeklaracjaWeb()
        {
        }

        /// <summary>
        /// Runs at the start of every flow and again inside SendFormDefinitionAsync when the
        /// definition is not yet sent. Each run resets Calceled and Result.
        /// </summary>
        public void Initialize()
        {
            Calceled = false;
            Result = 0;

            // Kills leftover client processes before any start attempt; this is skipped while the
            // flag is false.
            if (_killWebClientProcess)
                DeklaracjeWebProcess.KillZombies();

            if (_startWebClientProcess)
            {
                // The client is started only when it is not already running and Start reports
                // success, so the connection wait below happens only after a fresh start.
                if (!DeklaracjeWebProcess.IsRunning(!_startWebClientProcess) && DeklaracjeWebProcess.Start())
                {
                    // If the first wait fails, the HTTP client is reset and a second, different
                    // wait follows. WaitForConnectionEx also runs after a successful first wait.
                    if (!DeklaracjeHttpClient.WaitForConnection())
                        DeklaracjeHttpClient.ResetHttpClient();

                    DeklaracjeHttpClient.WaitForConnectionEx();
                }
            }

            // Copied on every Initialize, so a change in OptimaContext access takes effect on the
            // next call.
            DeklaracjeHttpClient.CIV = OptimaContext.IsCivAccessGranted;

            Logger.Debug("DeklaracjaWeb::Initialize()");
        }

        /// <summary>
        /// Logs the requested type and version before replacing DeklarationType.
        /// </summary>
        public void SetDeklarationType(int _type, int _version)
        {
            Logger.Debug(string.Format("DeklaracjaWeb::SetDeklarationType({0}, {1})", _type, _version));
            // A new type object each time: DocumentInfo compares it with the one it holds, so a changed
            // declaration or version clears FormDefinitionOK and its definition is sent again.
            DeklarationType = new DeklarationType();
            DeklarationType.Set(_type, _version);
            DocumentInfo.SetDeklarationType(DeklarationType);
        }

        /// <summary>
        /// Reading and writing go straight to DocumentInfo. Writing also records the time that Add
        /// later uses for its calculation-time log.
        /// </summary>
        public byte[] DeclarationDefinition
        {
            get { return DocumentInfo.DeclarationDefinition; }
            set
            {
                DocumentInfo.DeclarationDefinition = value;
                _lastActionTime = DateTime.Now;
            }
        }


        /// <summary>
        /// Sprawdzamy czy ta deklaracja jest wspierana na OPti
        /// </summary>
        public int Supported
        {
            // A new DataFactory is built from the current DeklarationType on every read, so the
            // answer follows the last SetDeklarationType call.
            get
            {
                DataFactory dataFactory = new DataFactory(DeklarationType);
                return dataFactory.Supported;
            }
        }

        public DocumentInfo DocumentInfo
        {
            // The lazy instance takes InstantSubmit != 0; for example, InstantSubmit = 5 yields
            // true.
            get { if (_documentInfo == null) _documentInfo = new DocumentInfo(InstantSubmit != 0); return _documentInfo; }
            set { _documentInfo = value; }
        }
        public DeklarationType DeklarationType
        {
            // Lazily creates an empty type, so SetDeklarationType or Supported never sees null.
            get { if (_declarationType == null) _declarationType = new DeklarationType(); return _declarationType; }
            set { _declarationType = value; }
        }

        //z obiektu ktory bedzie umozliwiał wyciągać dane
        private object GetDataFromJson(string _apath, string _json)
        {
            // Parses the JSON into a DynamicClasser and resolves the path with GetV2. Parse or
            // lookup errors propagate to GetData, which catches them.
            var json = _json;

            Logger.Debug($"DeklaracjaWeb::GetDataDlaJSON({_apath}) dla JSON {json}");
            DynamicClasser dc = new DynamicClasser(json);
            return dc.GetV2(_apath);
        }

        #region *** PUBLIC API ***


        /// <summary>
        /// Looks the path up first in the raw ReturnData JSON. If that throws or yields null, it
        /// tries FilledFormJson. Exceptions from both are swallowed and only logged, so the caller
        /// gets null when neither source has the value.
        /// </summary>
        public object GetData(string _dataPath)
        {
            object value = null;
            try
            {
                value = GetDataFromJson(_dataPath, ReturnData);
            }
            catch
            {
                Logger.Debug($"DeklaracjaWeb::GetData({_dataPath}) - nie udało się znaleźć w ReturnData");
            }

            if (value == null)
            {
                try
                {
                    // Runs only when the first source produced null, whether from a miss or from
                    // an exception.
                    value = GetDataFromJson(_dataPath, FilledFormJson);
                }
                catch
                {
                    Logger.Debug($"DeklaracjaWeb::GetData({_dataPath}) - nie udało się znaleźć w FilledFormJson");
                }
            }

            Logger.Debug(string.Format("DeklaracjaWeb::GetData({0}) = {1}", _dataPath, value));

            return value;
        }

        /// <summary>
        /// ustawia dane
        /// </summary>
        public void SetData(string _dataPath, object _value)
        {
            Logger.Debug($"DeklaracjaWeb::SetData()");

            // Does nothing when there is no input model; the value is written into the model that
            // the next flow sends.
            if (DocumentInfo != null)
            {
                if (DocumentInfo?.InputDataModel != null)
                {
                    DocumentInfo.InputDataModel.Set(_dataPath, _value);
                    Logger.Debug(string.Format("DeklaracjaWeb::SetData({0}, {1})", _dataPath, _value));
                }
            }
        }

        /// <summary>
        /// Add, Otwiera nowy formularz pusty 
        /// </summary>
        public int Add()
        {
            // Measures the time since the last DeclarationDefinition write or Add; this is logged
            // as calculation time before the form is sent.
            Logger.Debug($"DeklaracjaWeb::BeforeAdd() - Calculation time: {(DateTime.Now - _lastActionTime).TotalSeconds}s");
            _lastActionTime = DateTime.Now;
            Logger.Debug($"DeklaracjaWeb::Add()");

            Task<int> task = AddAsync();
            // Blocks the calling thread until the async flow ends. GetAwaiter().GetResult rethrows
            // the original exception rather than an AggregateException, so a TimeoutException from
            // AddAsync reaches the caller unchanged.
            task.GetAwaiter().GetResult();

            Logger.Debug($"DeklaracjaWeb::AfterAdd() - Sending time: {(DateTime.Now - _lastActionTime).TotalSeconds}s");
            // Returns the Result field, which AddAsync, or a concurrent Cancel, has set.
            return Result;
        }

        /// <summary>
        /// Edytuje formularz deklaracji. Pierwszy krok to odtworzenie wprowadzonych danych.
        /// Drugi krok to obsluga vidzow dla dokumentu
        /// </summary>
        public int Edit()
        {
            Logger.Debug($"DeklaracjaWeb::Edit()");
            // Edit, Recalculate, Correction and Preview use the same blocking pattern as Add and
            // return the Result field.
            Task<int> task = EditAsync();
            task.GetAwaiter().GetResult();
            return Result;
        }

        /// <summary>
        /// Aktualizuje dane używając wyliczen, kalkulacji 
        /// Recalculate
        /// </summary>
        public int Recalculate()
        {
            Logger.Debug($"DeklaracjaWeb::Recalculate()");
            Task<int> task = RecalculateAsync();
            task.GetAwaiter().GetResult();
            return Result;
        }

        /// <summary>
        /// Otwiera formularz korygowania wprowadzonych danych. Dane deklaracji są w pełni dostepne. 
        /// </summary>
        public int Correction()
        {
            Logger.Debug($"DeklaracjaWeb::Correction()");
            Task<int> task = CorrectionAsync();
            task.GetAwaiter().GetResult();
            return Result;
        }

        /// <summary>
        /// Otwiera deklarację do podglądu, dane nie mogą być modyfikowane
        /// </summary>
        public int Preview()
        {
            Logger.Debug($"DeklaracjaWeb::Preview()");
            Task<int> task = PreviewAsync();
            task.GetAwaiter().GetResult();
            return Result;
        }

        /// <summary>
        /// Registers a new empty form and polls for it until it reaches a final state, the cancel
        /// flag is set, or MaxTryToGetFilledForm is exceeded.
        /// </summary>
        private async Task<int> AddAsync()
        {
            Logger.Debug($"DeklaracjaWeb::AddAsync()");
            
            Initialize();
            if(DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                // The success flag is ignored; registration is attempted even if sending the
                // definition failed.
                await SendFormDefinitionAsync();

                DocumentInfo.Token = await DeklaracjeHttpClient.RegisterNewFormToFill(DocumentInfo);

                Logger.Debug($"DeklaracjaWeb::AddAsync()::Token = {DocumentInfo.Token}");

                //uruchamiamy tylko jak mamy token
                if (DocumentInfo.IsTokenOK())
                {
                    // Only a token that passed IsTokenOK is opened in the browser.
                    if (_openInBrowser)
                        DeklaracjeWebProcess.OpenDocumentInWebBrowser(DocumentInfo.Token);

                    // Counts polls for the MaxTryToGetFilledForm limit.
                    int t = 0;
                    do
                    {
                        // Thread.Sleep blocks the thread for a second before each poll, including
                        // the first.
                        Thread.Sleep(1000);
                        // The decisions below read DocumentInfo.ActionsList and
                        // DocumentInfo.DesktopReturnData, not actionRes; actionRes is stored in
                        // OutputDataModel only when the state is final.
                        var actionRes = await DeklaracjeHttpClient.GetAction(DocumentInfo);

                        // Unlike Edit and Preview, a poll that returns actions does not check the
                        // state, so a final state is seen only on a poll with no actions.
                        if (DocumentInfo.ActionsList.Count > 0)
                        {
                            RunActions();
                        }
                        else
                        {
                            if (DocumentInfo.DesktopReturnData.DeclarationState != DeclarationState.InProgress)
                            {
                                DocumentInfo.OutputDataModel = actionRes;
                                // The DeclarationState enum value becomes the integer Result
                                // returned to the COM caller.
                                Result = (int)DocumentInfo.DesktopReturnData.DeclarationState;
                                break;
                            }
                        }

                        if (MaxTryToGetFilledForm > 0)
                        {
                            // Post-increment means the check compares the old count. With a limit
                            // of 3, the polls at t = 0, 1 and 2 pass, and the fourth poll, at t =
                            // 3, throws. A poll that breaks on a final state never reaches this
                            // check.
                            if (t++ >= MaxTryToGetFilledForm)
                                throw new TimeoutException(Properties.Resources.DeklaracjaWeb_MaxTryGetFilledFormExceeded);
                        }
                    }
                    while (!Calceled);
                }
            }

            return Result;
        }

        /// <summary>
        /// Registers a previously filled form for editing and polls like AddAsync, but with no poll
        /// limit.
        /// </summary>
        private async Task<int> EditAsync()
        {
            Logger.Debug($"DeklaracjaWeb::EditAsync()");

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                await SendFormDefinitionAsync();

                // Cleared explicitly because Preview, Print, Export and XML generation leave
                // ReadOnly set on the shared DocumentInfo.
                DocumentInfo.ReadOnly = false;
                DocumentInfo.Token = await DeklaracjeHttpClient.RegisterPreviouslyFilledFormForEdit(DocumentInfo);

                Logger.Debug($"DeklaracjaWeb::EditAsync()::Token = {DocumentInfo.Token}");

                if (DocumentInfo.IsTokenOK())
                {
                    if (_openInBrowser)
                        DeklaracjeWebProcess.OpenDocumentInWebBrowser(DocumentInfo.Token);

                    do
                    {
                        Thread.Sleep(1000);

                        // Every poll overwrites OutputDataModel, so FilledFormJson and the other
                        // result properties reflect the latest poll even when the loop is
                        // cancelled.
                        DocumentInfo.OutputDataModel = await DeklaracjeHttpClient.GetAction(DocumentInfo);

                        if (DocumentInfo.ActionsList.Count > 0)
                        {
                            RunActions();
                        }

                        // Checked after running actions, so a poll that returns both actions and a
                        // final state ends the loop.
                        if (DocumentInfo.DesktopReturnData.DeclarationState != DeclarationState.InProgress)
                        {
                            Result = (int)DocumentInfo.DesktopReturnData.DeclarationState;
                            break;
                        }

                    }
                    while (!Calceled);
                }
            }

            return Result;
        }

        /// <summary>
        /// Requests a recalculation of the current document and polls like AddAsync, with no poll
        /// limit. It checks the state only on polls with no actions.
        /// </summary>
        private async Task<int> RecalculateAsync()
        {
            Logger.Debug($"DeklaracjaWeb::RecalculateAsync()");

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {  

                await SendFormDefinitionAsync();

                DocumentInfo.Token = await DeklaracjeHttpClient.Recalculate(DocumentInfo);

                Logger.Debug($"DeklaracjaWeb::RecalculateAsync()::Token = {DocumentInfo.Token}");

                if (DocumentInfo.IsTokenOK())
                {
                    if (_openInBrowser)
                        DeklaracjeWebProcess.OpenDocumentInWebBrowser(DocumentInfo.Token);

                    do
                    {
                        Thread.Sleep(1000);

                        DocumentInfo.OutputDataModel = await DeklaracjeHttpClient.GetAction(DocumentInfo);

                        if (DocumentInfo.ActionsList.Count > 0)
                        {
                            RunActions();
                        }
                        else
                        {
                            if (DocumentInfo.DesktopReturnData.DeclarationState != DeclarationState.InProgress)
                            {
                                Result = (int)DocumentInfo.DesktopReturnData.DeclarationState;
                                break;
                            }
                        }
                    }
                    while (!Calceled);
                }
            }

            return Result;
        }

        /// <summary>
        /// Opens the correction form and uses the same polling shape as RecalculateAsync.
        /// </summary>
        private async Task<int> CorrectionAsync()
        {
            Logger.Debug($"DeklaracjaWeb::CorrectionAsync()");

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {    

                await SendFormDefinitionAsync();

                DocumentInfo.Token = await DeklaracjeHttpClient.Correction(DocumentInfo);

                Logger.Debug($"DeklaracjaWeb::CorrectionAsync()::Token = {DocumentInfo.Token}");

                if (DocumentInfo.IsTokenOK())
                {
                    if (_openInBrowser)
                        DeklaracjeWebProcess.OpenDocumentInWebBrowser(DocumentInfo.Token);

                    do
                    {
                        Thread.Sleep(1000);

                        DocumentInfo.OutputDataModel = await DeklaracjeHttpClient.GetAction(DocumentInfo);

                        if (DocumentInfo.ActionsList.Count > 0)
                        {
                            RunActions();
                        }
                        else
                        {
                            if (DocumentInfo.DesktopReturnData.DeclarationState != DeclarationState.InProgress)
                            {
                                Result = (int)DocumentInfo.DesktopReturnData.DeclarationState;
                                break;
                            }
                        }
                    }
                    while (!Calceled);
                }
            }
            return Result;
        }

        /// <summary>
        /// Opens the stored document read-only and polls like EditAsync.
        /// </summary>
        private async Task<int> PreviewAsync()
        {
            Logger.Debug($"DeklaracjaWeb::PreviewAsync()");

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                await SendFormDefinitionAsync();

                // Preview uses the same registration as Edit, with ReadOnly set first so the
                // service opens the form without allowing changes. Edit clears ReadOnly again
                // before it registers the form.
                DocumentInfo.ReadOnly = true;

                DocumentInfo.Token = await DeklaracjeHttpClient.RegisterPreviouslyFilledFormForEdit(DocumentInfo);

                Logger.Debug($"DeklaracjaWeb::EditAsync()::Token = {DocumentInfo.Token}");

                if (DocumentInfo.IsTokenOK())
                {
                    if (_openInBrowser)
                        DeklaracjeWebProcess.OpenDocumentInWebBrowser(DocumentInfo.Token);

                    do
                    {
                        Thread.Sleep(1000);

                        DocumentInfo.OutputDataModel = await DeklaracjeHttpClient.GetAction(DocumentInfo);

                        if (DocumentInfo.ActionsList.Count > 0)
                        {
                            RunActions();
                        }

                        if (DocumentInfo.DesktopReturnData.DeclarationState != DeclarationState.InProgress)
                        {
                            Result = (int)DocumentInfo.DesktopReturnData.DeclarationState;
                            break;
                        }

                    }
                    while (!Calceled);
                }
            }

            return Result;
        }

        /// <summary>
        /// Wysyłamy definicje deklaracji po DFRS, jeśli już jest to omijamy
        /// </summary>
        private async Task<bool> SendFormDefinitionAsync()
        {
            // Shared first step of every flow, run after each caller's own Initialize.
            Logger.Debug($"DeklaracjaWeb::SendFormDefinitionAsync()");

            // Returns early once the definition was accepted. SetDeklarationType can clear the
            // flag so that the definition is sent again.
            if (DocumentInfo.FormDefinitionOK)
            {
                return true;
            }

            // This second Initialize also resets Calceled and Result, just before the caller
            // registers its form.
            Initialize();
            // Reports failure without sending when the client is still not running.
            if (!DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
                return false;

            if (ActionInOptimaObject != null)
            {
                // The action object decides whether the form shows next and previous buttons.
                // Without an action object, the previous NavigationButtons and Token values stay.
                DocumentInfo.NavigationButtons = ActionInOptimaObject.CanNavigate ? NavigationButtons.NextAndPrev : NavigationButtons.None;
                // A null token from the action object is sent as an empty string.
                DocumentInfo.Token = ActionInOptimaObject.Token ?? string.Empty;
            }

            //wyslemy do serwera pozniej i tak sie wykona jak nie przeszle - bo jest juz taka definicja na serwerze
            DocumentInfo.FormDefinitionOK = await DeklaracjeHttpClient.SendFormDefinition(DocumentInfo);

            // The stored flag is returned, so a failed send is retried on the next call.
            return DocumentInfo.FormDefinitionOK;
        }

        public int Cancel()
        {
            Logger.Debug($"DeklaracjaWeb::Cancel()");

            // Cancel sets 2 directly, and flows return this unless a final state is stored later.
            Result = 2; // Cancel
            Calceled = true;

            return Result;
        }

        /// <summary>
        /// Scieżka do katalogu gdzie jest library
        /// </summary>
        public string ModuleFileName
        {
            get
            {
                // CodeBase is a file URI; UriBuilder.Path keeps its escapes, and
                // UnescapeDataString turns them back, for example %20 into a space. The result is
                // the path of the assembly file itself.
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Uri.UnescapeDataString(uri.Path);
            }
        }

        public string FilledFormJson
        {
            get
            {
                string file_report = "";

                // Each read deserializes the whole OutputDataModel again. Any missing level yields
                // an empty string.
                if (DocumentInfo.OutputDataModel != null)
                {
                    var ret_objs = new DesktopReturnDataDto().Deserialize(DocumentInfo.OutputDataModel.ToString()) as DesktopReturnDataDto;
                    if (ret_objs != null)
                        if (ret_objs.FormReturnData != null)
                            file_report = ret_objs.FormReturnData.FilledFormJson ?? "";
                }

                Logger.Debug($"DeklaracjaWeb::FilledFormJson::get()");
                Logger.Debug($"{file_report}");

                return file_report;
            }
            set
            {
                // Writes the input-side FilledDeclaration, so reading FilledFormJson afterwards
                // still returns data from OutputDataModel, not the value just set.
                DocumentInfo.FilledDeclaration = value;

                Logger.Debug($"DeklaracjaWeb::FilledFormJson::set()");
                Logger.Debug($"{value}");
            }
        }

        /// <summary>
        /// False when there is no output model or no FormReturnData in it.
        /// </summary>
        public bool DocumentChangesAccepted
        {
            get
            {
                bool changesAccepted = false;

                if (DocumentInfo.OutputDataModel != null)
                {
                    var ret_objs = new DesktopReturnDataDto().Deserialize(DocumentInfo.OutputDataModel.ToString()) as DesktopReturnDataDto;
                    if (ret_objs != null)
                        if (ret_objs.FormReturnData != null)
                            changesAccepted = ret_objs.FormReturnData.DocumentChangesAccepted;
                }

                Logger.Debug($"DeklaracjaWeb::DocumentChangesAccepted::get()");
                Logger.Debug($"{changesAccepted}");

                return changesAccepted;
            }
        }


        /// <summary>
        /// Pobiera zwrotne dane z deklaracji, mozna je pobrac po jej wyslaniu.
        /// </summary>
        protected string ReturnData
        {
            // The raw serialised OutputDataModel, which GetData searches before FilledFormJson; it
            // is empty before any poll has stored output.
            get
            {
                string file_report = "";

                if (DocumentInfo.OutputDataModel != null)
                {
                    file_report = DocumentInfo.OutputDataModel.ToString();
                }


                Logger.Debug($"DeklaracjaWeb::ReturnData::get()");
                Logger.Debug($"{file_report}");

                return file_report;
            }
            set
            {
                // Same target as the FilledFormJson setter.
                DocumentInfo.FilledDeclaration = value;

                Logger.Debug($"DeklaracjaWeb::FilledFormJson::set()");
                Logger.Debug($"{value}");
            }
        }


        private string CheckforBOM(string xmlContent)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xmlContent);
            if (bytes.Length > 3 && bytes[3] == 0x3C) //0x3C is <
            {
                var byteList = new System.Collections.Generic.List<byte>(bytes);
                byteList.RemoveRange(0, 3);
                byte[] cleanedBytes = byteList.ToArray();
                xmlContent = System.Text.Encoding.UTF8.GetString(cleanedBytes);
            }
            return xmlContent;
        }

        /// <summary>
        /// Zwraca plik do e deklaracji w xml gotowy dla wysyłania do cit-a
        /// </summary>
        public string EDeclarationCompliantXmlForm
        {
            get
            {
                string xmlform = "";

                if (DocumentInfo.OutputDataModel != null)
                {
                    var ret_objs = new DesktopReturnDataDto().Deserialize(DocumentInfo.OutputDataModel.ToString()) as DesktopReturnDataDto;
                    if (ret_objs != null)
                        if (ret_objs.FormReturnData != null)
                        {
                            xmlform = ret_objs.FormReturnData.EDeclarationCompliantXmlForm ?? "";
                            // Removes the byte order mark from the XML before returning it.
                            xmlform = CheckforBOM(xmlform);
                        }
                }

                Logger.Debug($"DeklaracjaWeb::EDeclarationCompliantXmlForm::get()");
                Logger.Debug($"{xmlform}");

                return xmlform;
            }
        }
        #endregion

        public log4net.ILog Logger
        {
            get
            {
                // Created on first use and kept for the life of the instance.
                if (_logger == null)
                    _logger = log4net.LogManager.GetLogger(typeof(DeklaracjaWeb));

                return _logger;
            }
        }

        public int Print(string _printerName)
        {
            Logger.Debug($"DeklaracjaWeb::Print()");
            Task<int> task = PrintAsync(_printerName);
            // Unlike the form flows, Print and Export return the async result directly, 0 when the
            // client is not running, and leave Result untouched.
            return task.GetAwaiter().GetResult();
        }

        public int Export(string _filePath)
        {
            Logger.Debug($"DeklaracjaWeb::Export()");
            Task<int> task = ExportAsync(_filePath);
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Generuje plik xml z deklaracji/załącznika
        /// </summary>
        public string GeneratXmlEDeclaration()
        {
            Logger.Debug($"DeklaracjaWeb::GeneratXmlEDeclaration()");
            // Blocks until the XML string arrives; it is empty when the client is not running.
            Task<string> task = GeneratXmlEDeclarationAsync();
            return task.GetAwaiter().GetResult();
        }

        private async Task<string> GeneratXmlEDeclarationAsync()
        {
            Logger.Debug($"DeklaracjaWeb::GeneratXmlEDeclarationAsync()");

            string file_report = "";

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                await SendFormDefinitionAsync();

                // Generation sends the document as read-only; the flag stays set until EditAsync
                // clears it.
                DocumentInfo.ReadOnly = true;
                file_report = await DeklaracjeHttpClient.GeneratXmlEDeclarationAsync(DocumentInfo);
            }
            return file_report;
        }

        private async Task<int> PrintAsync(string _printerName)
        {
            Logger.Debug($"DeklaracjaWeb::PrintAsync()");

            int result = 0;

            Initialize();
            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                await SendFormDefinitionAsync();

                DocumentInfo.ReadOnly = true;
                // The printer name is carried to the client on DocumentInfo and stays there for
                // later calls.
                DocumentInfo.PrinterName = _printerName;
                result = await DeklaracjeHttpClient.Print(DocumentInfo);
            }

            return result;
        }

        private async Task<int> ExportAsync(string _filePath)
        {
            Logger.Debug($"DeklaracjaWeb::ExportAsync()");

            int result = 0;

            Initialize();

            if (DeklaracjeWebProcess.IsRunning(!_startWebClientProcess))
            {
                await SendFormDefinitionAsync();

                DocumentInfo.ReadOnly = true;
                // The target path is passed to the client the same way as the printer name in
                // PrintAsync.
                DocumentInfo.FilePath = _filePath;
                result = await DeklaracjeHttpClient.Export(DocumentInfo);
            }

            return result;
        }

        
        /// <summary>
        /// Hands each action from the last poll to ActionInOptimaObject in list order. Nothing
        /// happens when there is no action object.
        /// </summary>
        private void RunActions()
        {
            if (ActionInOptimaObject == null || DocumentInfo.ActionsList.Count < 1)
                return;

            foreach (var item in DocumentInfo.ActionsList)
            {
                if (item is DesktopReturnDataMailDto)
                {
                    // Mail actions go through MainThreadInvoker to be run on the host's main
                    // thread; all other actions run directly on the polling thread.
                    OptimaContext.Instance.MainThreadInvoker.Invoke(new Action(() =>
                    {
                        ActionInOptimaObject.Run(item);
                    }));
                }
                else
                {
                    ActionInOptimaObject.Run(item);
                }
            }
        }

    }
}
