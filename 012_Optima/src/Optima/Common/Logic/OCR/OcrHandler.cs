/*
 * Loads an external OCR client assembly at run time and drives it entirely through reflection, so
 * this code compiles without referencing it. The assembly comes from the OCRFilePath app setting
 * when that file exists, and otherwise from the base handler's GetAssembly. The constructor loads
 * it once, and GetAssemblyForOCR can repeat the load. Once the client object exists, three of its
 * events are wired back to handlers here, which answer by reading and writing properties on the
 * event args and by calling the caller-supplied CustomerDuplication and DocumentClicked delegates.
 * The other public methods each create a session, pass it with the serialized XML to a client
 * method named by string, and unwrap the returned task.
 */
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Optima.Common.Logic.OCR
{
    public class OcrHandler : DynamicAssemblyHandler
    {
        private Assembly libAssembly;
        /// <summary>
        /// Instance of the client type that every reflected call and event subscription targets;
        /// null when the assembly or type could not be loaded.
        /// </summary>
        private object ocrObject;
        /// <summary>
        /// Serves as the installed flag: OCRInstalled and the guarded methods check this field
        /// rather than ocrObject.
        /// </summary>
        private Type ocrType;
        /// <summary>
        /// Called from OnCustomerDuplication with the nip, pesel and name values, in that order;
        /// whatever it returns is written into the event args' Customer property.
        /// </summary>
        public Func<string, string, string, object> CustomerDuplication;
        /// <summary>
        /// Receives the document id read from the client's DocumentClicked event args.
        /// </summary>
        public Action<int> DocumentClicked;

        public OcrHandler(IDataContext dataContext)
            : base(dataContext, "OCR")
        {
            GetAssemblyForOCR();
        }

        public void GetAssemblyForOCR(bool forceLoad = false)
        {
            // forceLoad reaches GetAssembly only when the configured path is not used.
            libAssembly = LoadAssemblyFromSpecifiedPath(forceLoad);
            if (libAssembly != null)
            {
                ocrType = libAssembly.GetType("Dalnerix.OCR.ClientService.OcrWebServiceClient");
                // CreateInstance returns null when the type is absent, in which case no events are
                // hooked and ocrObject stays null.
                ocrObject = libAssembly.CreateInstance(
                    "Dalnerix.OCR.ClientService.OcrWebServiceClient");
                if (ocrObject != null)
                {
                    // Handlers are attached to the newly created instance, so each reload
                    // subscribes afresh to that instance.
                    AddEventHandler(ocrObject, "CustomerDuplication", "OnCustomerDuplication");
                    AddEventHandler(ocrObject, "MessageRetriever", "OnMessageRetriever");
                    AddEventHandler(ocrObject, "DocumentClicked", "OnDocumentClicked");
                }
            }
        }

        private Assembly LoadAssemblyFromSpecifiedPath(bool a = false)
        {
            try
            {
                // An empty or missing setting, or a path to a file that does not exist, falls
                // through to GetAssembly without logging.
                string specifiedPath = ConfigurationManager.AppSettings["OCRFilePath"];
                if (!string.IsNullOrEmpty(specifiedPath) && File.Exists(specifiedPath))
                {
                    return Assembly.LoadFile(specifiedPath);
                }
            }
            catch (Exception ex)
            {
                // A load failure at the configured path is only logged, and control still falls
                // back to GetAssembly below.
                LogManager.GetLogger(typeof(Exception)).Error("Błąd wczytywania biblioteki OCR", ex);
            }


            return GetAssembly(a);
        }


        public bool OCRInstalled
        {
            get
            {
                // True once the client type was resolved, even if creating the instance failed.
                return ocrType != null;
            }
        }

        /// <summary>
        /// Reports true when the client type or its IsOutdatedVersion method is missing, so an
        /// absent library counts as outdated; IsPaidPackageAsync takes the opposite default and
        /// reports false.
        /// </summary>
        public async Task<bool> IsOutdatedVersion()
        {
            if (ocrType != null)
            {
                MethodInfo versionMI = ocrType.GetMethod("IsOutdatedVersion");
                if (versionMI != null)
                {
                    object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession() };

                    var task = (Task)versionMI.Invoke(ocrObject, parameters);
                    await task.ConfigureAwait(false);

                    // The reflected method's return type is only known as Task, so Result is read
                    // through reflection after the await; the cast requires the task to be a
                    // Task<bool>.
                    var resultProperty = task.GetType().GetProperty("Result");
                    return (bool)resultProperty.GetValue(task);
                }
            }
            return true;
        }

        public async Task<bool> IsPaidPackageAsync()
        {
            if (ocrType == null) return false;

            var versionMI = ocrType.GetMethod("IsPaidPackage");
            if (versionMI == null) return false;

            var parameters = new object[] { OptimaContext.Instance.OptimaAccess.CreateSession() };

            var task = (Task)versionMI.Invoke(ocrObject, parameters);
            await task.ConfigureAwait(false);

            var resultProperty = task.GetType().GetProperty("Result");
            // If the task has no Result property, as with a non-generic Task, the answer is false.
            return resultProperty != null && (bool)resultProperty.GetValue(task);
        }

        public async Task ProcessAsync(XElement xmlDoc, int typRejestru)
        {
            if (ocrType != null)
            {
                MethodInfo processMI = ocrType.GetMethod("ProcessWithOBDDocumentsAsync");
                if (processMI != null)
                {
                    // The client receives the XML as its string form, not as an XElement, followed
                    // by typRejestru.
                    object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString(), typRejestru };
                    await ((Task)processMI.Invoke(ocrObject, parameters)).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Requires OCRInstalled to be true and GetRecognizedDocuments to exist on the client type,
        /// because neither ocrType nor the looked-up method is checked before use; otherwise a
        /// NullReferenceException is thrown.
        /// </summary>
        public async Task<List<string>> ProcessAsync(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedDocumentsMI = ocrType.GetMethod("GetRecognizedDocuments");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            // The cast requires the client method to return exactly
            // Task<List<HttpResponseMessage>>; any other return type throws InvalidCastException.
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedDocumentsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    // Each response body is read to a string, blocking until it arrives, and added
                    // in list order; an empty response list yields an empty result.
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        /// <summary>
        /// Same flow and preconditions as ProcessAsync(XElement), calling
        /// GetRecognizedWarehouseDocuments instead.
        /// </summary>
        public async Task<List<string>> ProcessAsyncWarehouseDocuments(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedDocumentsMI = ocrType.GetMethod("GetRecognizedWarehouseDocuments");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedDocumentsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        /// <summary>
        /// Same flow and preconditions as ProcessAsync(XElement), calling
        /// GetRecognizedOrderDocuments.
        /// </summary>
        public async Task<List<string>> ProcessAsyncOrderDocuments(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedDocumentsMI = ocrType.GetMethod("GetRecognizedOrderDocuments");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedDocumentsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        /// <summary>
        /// Same flow and preconditions as ProcessAsync(XElement), calling
        /// GetRecognizedBankStatements.
        /// </summary>
        public async Task<List<string>> ProcessAsyncBankStatements(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedDocumentsMI = ocrType.GetMethod("GetRecognizedBankStatements");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedDocumentsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        /// <summary>
        /// Same flow and preconditions as ProcessAsync(XElement), calling GetRecognizedBankRecords.
        /// </summary>
        public async Task<List<string>> ProcessAsyncBankRecords(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedBankRecordsMI = ocrType.GetMethod("GetRecognizedBankRecords");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedBankRecordsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        /// <summary>
        /// Same flow and preconditions as ProcessAsync(XElement), calling GetRecognizedBills.
        /// </summary>
        public async Task<List<string>> ProcessAsyncBills(XElement xmlDoc)
        {
            List<string> result = new List<string>();
            MethodInfo getRecognizedBillsMI = ocrType.GetMethod("GetRecognizedBills");
            object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString() };
            var getRecTask = (Task<List<System.Net.Http.HttpResponseMessage>>)getRecognizedBillsMI.Invoke(ocrObject, parameters);

            await getRecTask.ConfigureAwait(false);

            if (getRecTask.Result.Count > 0)
            {
                foreach (System.Net.Http.HttpResponseMessage resultItem in getRecTask.Result)
                {
                    result.Add(resultItem.Content.ReadAsStringAsync().Result);
                }
            }

            return result;
        }


        public async Task CheckPackageAsync()
        {
            if (ocrType != null)
            {
                // Does nothing when the library or its CheckPackageAsync method is absent.
                var mi = ocrType.GetMethod("CheckPackageAsync");
                if (mi != null)
                {
                    object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession() };
                    await ((Task)mi.Invoke(ocrObject, parameters)).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Synchronous counterpart of ProcessAsync(XElement, int) that calls
        /// ProcessWithOBDDocuments; the value returned by Invoke is discarded.
        /// </summary>
        public void Process(XElement xmlDoc, int typRejestru)
        {
            if (ocrType != null)
            {
                MethodInfo processMI = ocrType.GetMethod("ProcessWithOBDDocuments");
                if (processMI != null)
                {
                    object[] parameters = { OptimaContext.Instance.OptimaAccess.CreateSession(), xmlDoc.ToString(), typRejestru };

                    processMI.Invoke(ocrObject, parameters);
                }
            }
        }

        private void AddEventHandler(object ocrObject, string eventName, string handlerMethodName)
        {
            EventInfo ocrEvent = ocrObject.GetType().GetEvent(eventName);
            // The handler is looked up on the runtime type of this object, public or not, so each
            // handler name must match an instance method here.
            MethodInfo handlerMethod = GetType().GetMethod(handlerMethodName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // The handlers take plain EventArgs, which binds to the client's more specific
            // event-args types through parameter contravariance; throwOnBindFailure set to true
            // makes an incompatible signature throw here instead of returning null.
            Delegate d = Delegate.CreateDelegate(ocrEvent.EventHandlerType, this, handlerMethod, true);
            ocrEvent.AddEventHandler(ocrObject, d);
        }

        public void OnCustomerDuplication(object sender, EventArgs e)
        {
            var contractorDataProperty = e.GetType().GetProperty("ContractorData");
            var customerProperty = e.GetType().GetProperty("Customer");

            string nip = null;
            string pesel = null;
            string nazwa = null;

            // Two shapes of args are handled: one carrying a ContractorData object with Nip, Pesel
            // and Name, and one with Nip directly, where pesel and nazwa stay null.
            if (contractorDataProperty != null)
            {
                var contractorData = contractorDataProperty.GetValue(e, null);
                var nipProp = contractorData?.GetType().GetProperty("Nip");
                var peselProp = contractorData?.GetType().GetProperty("Pesel");
                var nameProp = contractorData?.GetType().GetProperty("Name");

                // Convert.ToString turns a present but null property into an empty string, while
                // an absent property leaves null; for example, Nip set to null gives "", but no
                // Nip property at all gives null.
                nip = nipProp != null ? Convert.ToString(nipProp.GetValue(contractorData, null)) : null;
                pesel = peselProp != null ? Convert.ToString(peselProp.GetValue(contractorData, null)) : null;
                nazwa = nameProp != null ? Convert.ToString(nameProp.GetValue(contractorData, null)) : null;
            }
            else
            {
                var nipProp = e.GetType().GetProperty("Nip");
                nip = nipProp != null ? Convert.ToString(nipProp.GetValue(e, null)) : null;
            }

            object wynik = CustomerDuplication(nip, pesel, nazwa);
            // Writing into Customer is the only way the answer gets back, since this handler
            // returns void.
            customerProperty.SetValue(e, wynik);
        }

        public void OnMessageRetriever(object sender, EventArgs e)
        {
            var property = e.GetType().GetProperty("MessageRetriever");
            // A new OptimaMessageRetriever is supplied on every request.
            OptimaMessageRetriever obj = new OptimaMessageRetriever();
            property.SetValue(e, obj);
        }

        public void OnDocumentClicked(object sender, EventArgs e)
        {
            // DocumentId may be any value Convert.ToInt32 accepts, such as a long or a numeric
            // string.
            int documentID = Convert.ToInt32(e.GetType().GetProperty("DocumentId").GetValue(e, null));
            // Unlike CustomerDuplication, an unset DocumentClicked means the click is ignored.
            DocumentClicked?.Invoke(documentID);
        }

        protected override void UpdateAssemblyVersion()
        {
            // Sets up the COM object with the current login and the library name OCR, then runs
            // its Wykonaj before the base update.
            OP_DBIMPLib.PobierzBibliotekeUslugi pm = new OP_DBIMPLib.PobierzBibliotekeUslugiClass
            {
                Login = OptimaContext.Instance.LoginData.Login,
                NazwaBiblioteki = "OCR"
            };

            try
            {
                pm.Wykonaj();
            }
            catch (Exception exc)
            {
                LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji biblioteki OCR", exc);
            }
            // Reached whether or not Wykonaj failed, since its exception is only logged.
            base.UpdateAssemblyVersion();
        }

        public void ClearFuncReferences()
        {
            // Only the caller-supplied delegates are dropped, while the event subscriptions on the
            // client object remain; after this call, DocumentClicked events are ignored.
            CustomerDuplication = null;
            DocumentClicked = null;
        }
    }
}
