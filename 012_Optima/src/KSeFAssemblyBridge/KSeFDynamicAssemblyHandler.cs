/*
 * Loads an assembly through the base DynamicAssemblyHandler and forwards each public call by
 * reflection to one object of type KSeF.KSeF created from that assembly. The constructor resolves
 * the assembly, the type and the instance once and stores them in fields that every wrapper reads,
 * so all calls made through one handler reach the same target object. Each wrapper looks up the
 * target method by name, packs its arguments into an object array in the target's parameter order,
 * invokes the method, and casts or converts the result. When no type was loaded, the wrapper
 * returns an empty or default value instead. UpdateAssemblyVersion overrides the base refresh
 * step. For a CIV login it runs the base logic directly. Otherwise it first downloads the library
 * through a separate service object and falls back to the base logic only when no matching
 * CDN.DaneBinarne row exists afterwards.
 */
namespace KSeFAssemblyBridge
{
    using CDNBase;
    using Optima.Common.Logic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Reflection;
	using System.Security.Cryptography.X509Certificates;

    [Localizable(false)]
    internal class KSeFDynamicAssemblyHandler : Optima.Common.Logic.DynamicAssembly.DynamicAssemblyHandler
    {
        /// <summary>
        /// Set only in the constructor and exposed through LoadedAssembly, which returns it as is,
        /// including null.
        /// </summary>
        private Assembly ksefAssembly;
        /// <summary>
        /// Null is the signal every wrapper checks before any reflection call, whether the assembly
        /// or the type was missing.
        /// </summary>
        private System.Type ksefType;
        /// <summary>
        /// Created with the type's public parameterless constructor and shared by all wrappers, so
        /// any state the target keeps between calls lives in this one object.
        /// </summary>
        private object ksefInstance;
        public Assembly LoadedAssembly()
        {
            return ksefAssembly;
        }
        /// <summary>
        /// The constructor passes the name "KSef" to the base class. GetAssembly(false) is also a
        /// base method; when it yields null, all three fields stay null and every wrapper takes its
        /// fallback path.
        /// </summary>
        public KSeFDynamicAssemblyHandler(Optima.Common.DataAccess.IDataContext dataContext) : base(dataContext, "KSef")
        {
            ksefAssembly = GetAssembly(false);

            if (ksefAssembly != null)
            {
                // Assembly.GetType and CreateInstance return null for an unknown type name, so an
                // assembly without KSeF.KSeF leaves the handler in the same fallback state as no
                // assembly.
                ksefType = ksefAssembly.GetType("KSeF.KSeF");
                ksefInstance = ksefAssembly.CreateInstance("KSeF.KSeF");
            }
        }

        #region Metody z OptimaSDK

        // Wywołanie metody GenerateToken
        public System.Collections.Generic.List<string> GenerateToken(string nip, int productionMode, bool productionModeTest, bool CIV, string dict, object KSeFServiceCIV)
        {
            System.Collections.Generic.List<System.String> tokenList = new System.Collections.Generic.List<System.String>();
            if (ksefType != null)
            {
                // GetMethod by name alone throws AmbiguousMatchException if the target declares
                // overloads with this name, and returns null if none exists; the null case keeps
                // the empty list.
                var method = ksefType.GetMethod("GenerateToken");
                if (method != null)
                {
                    // Element order must match the target's parameter list: Invoke rejects a wrong
                    // count, and the boxed int and bools must match the declared types.
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, CIV, dict, KSeFServiceCIV };
                    // The cast replaces the empty default with whatever the target returns, so a
                    // null result reaches the caller as null, and an exception thrown inside the
                    // target arrives wrapped in TargetInvocationException.
                    tokenList = (System.Collections.Generic.List<System.String>)method.Invoke(ksefInstance, parametersArray);
                }
            }
            return tokenList;
        }

        // Wywołanie metody RevokeToken
        public System.Collections.Generic.List<string> RevokeToken(string nip, int productionMode, bool productionModeTest, string token, string referenceNumber, int authType)
        {
            System.Collections.Generic.List<System.String> tokenList = new System.Collections.Generic.List<System.String>();
            if (ksefType != null)
            {
                // Same lookup, fallback and cast as GenerateToken; token, referenceNumber and
                // authType go to the target in the order listed.
                var method = ksefType.GetMethod("RevokeToken");
                if (method != null)
                {
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, token, referenceNumber, authType };
                    tokenList = (System.Collections.Generic.List<System.String>)method.Invoke(ksefInstance, parametersArray);
                }
            }
            return tokenList;
        }

        // Wywołanie metody Licence
        public void Licence(string licenceServer, string licenceKey, string licenseServerUser, string licenseServerPassword, bool licenseServerDomainUser, string nipNumber, bool CIV)
        {
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("Licence");

                if (method != null)
                {
                    object[] parametersArray = new object[] { licenceServer, licenceKey, licenseServerUser, licenseServerPassword, licenseServerDomainUser, nipNumber, CIV };
                    // Any return value of the target is discarded; a missing type or method makes
                    // the call do nothing.
                    method.Invoke(ksefInstance, parametersArray);
                }
            }
        }

        // Wywołanie metody GetToken
        public string GetToken()
        {
            string token = string.Empty;
            if (ksefType != null)
            {
                // Convert.ToString maps a null return to string.Empty, so a null from the target
                // looks the same to callers as the no-type fallback.
                token = Convert.ToString(ksefType.GetMethod("GetToken").Invoke(ksefInstance, null));
            }

            return token;
        }

        // Wywołanie metody GetAuthIdenType
        public int GetAuthIdenType()
        {
            int id = 0;
            if (ksefType != null)
            {
                // Convert.ToInt32 maps a null return to 0, the same value the method returns when
                // no type is loaded.
                id = Convert.ToInt32(ksefType.GetMethod("GetAuthIdenType").Invoke(ksefInstance, null));
            }

            return id;
        }

        // Wywołanie metody GetCredentialsElementReferenceNumber
        public string GetCredentialsElementReferenceNumber()
        {
            string reference = string.Empty;
            if (ksefType != null)
            {
                // Same mapping as GetToken: a null from the target and a missing type both yield
                // string.Empty.
                reference = Convert.ToString(ksefType.GetMethod("GetCredentialsElementReferenceNumber").Invoke(ksefInstance, null));
            }

            return reference;
        }

        // Wywołanie metody wysyłania faktur KSeF
        public System.Data.DataTable SendInvoices(string nip, int productionMode, bool productionModeTest, object[] selectedItemsKeys, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token, X509Certificate2 certificate, bool CIV, string dict, object KSeFServiceCIV)
        {
            DataTable dataTable = new DataTable();
            if (ksefType != null)
            {
                // The two connection factories are passed as delegates, not open connections, so
                // the target decides when to call them. The returned DataTable replaces the empty
                // default, including when it is null.
                var method = ksefType.GetMethod("SendInvoices");
                if (method != null)
                {
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, selectedItemsKeys, companyConnectionFactory, configConnectionFactory, companyData, token, certificate, CIV, dict, KSeFServiceCIV };
                    dataTable = (System.Data.DataTable)method.Invoke(ksefInstance, parametersArray);
                }
            }

            return dataTable;
        }

        // Wywołanie metody wysyłania faktur z użyciem tokena
        public System.Data.DataTable SendInvoicesToken(string nip, int productionMode, bool productionModeTest, object[] selectedItemsKeys, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token, X509Certificate2 certificate, bool CIV, string dict, object KSeFServiceCIV)
        {
            DataTable dataTable = new DataTable();
            if (ksefType != null)
            {
                // Same argument list and order as SendInvoices; only the target method name
                // differs, so both arrays must follow the target's signatures.
                var method = ksefType.GetMethod("SendInvoicesToken");
                if (method != null)
                {
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, selectedItemsKeys, companyConnectionFactory, configConnectionFactory, companyData, token, certificate, CIV, dict, KSeFServiceCIV };
                    dataTable = (System.Data.DataTable)method.Invoke(ksefInstance, parametersArray);
                }
            }
            return dataTable;
        }

        // Wywołanie metody wysyłania pojedynczej faktury KSeF
        public System.Data.DataTable SendInvoice(string nip, int productionMode, bool productionModeTest, int invoiceId, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token, X509Certificate2 certificate, bool CIV, string dict, object KSeFServiceCIV)
        {
            DataTable dataTable = new DataTable();
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("SendInvoice");
                if (method != null)
                {
                    // invoiceId takes the fourth position, where the batch wrappers pass
                    // selectedItemsKeys; the rest of the array matches them.
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, invoiceId, companyConnectionFactory, configConnectionFactory, companyData, token, certificate, CIV, dict, KSeFServiceCIV };
                    dataTable = (System.Data.DataTable)method.Invoke(ksefInstance, parametersArray);
                }
            }

            return dataTable;
        }

        // Wywołanie metody GetUPO
        public System.Data.DataTable GetUPO(string nip, int productionMode, bool productionModeTest, object[] selectedItemsKeys, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token)
        {
            DataTable dataTable = new DataTable();
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetUPO");
                if (method != null)
                {
                    // Passes the first eight arguments of the send wrappers and leaves out
                    // certificate, CIV, dict and KSeFServiceCIV.
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, selectedItemsKeys, companyConnectionFactory, configConnectionFactory, companyData, token };
                    dataTable = (System.Data.DataTable)method.Invoke(ksefInstance, parametersArray);
                }
            }

            return dataTable;
        }

        // Wywołanie metody walidacji przesyłanych danych
        public string ValidateInvoice(string nip, int productionMode, bool productionModeTest, int invoiceId, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token)
        {
            string out_;
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("ValidateInvoice");
                if (method != null)
                {
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, invoiceId, companyConnectionFactory, configConnectionFactory, companyData, token };
                    // The result is returned straight from the branch, so a null from the target
                    // stays null. out_ becomes string.Empty only when the type or method is
                    // missing.
                    out_ = (string)method.Invoke(ksefInstance, parametersArray);
                    return out_;
                }
            }

            out_ = string.Empty;

            return out_;
        }

        // Metoda walidacji danych dla pojedynczego dokumentu przekazanego w tabelach DataTable
        public string ValidateInvoice(string nip, int productionMode, bool productionModeTest, System.Data.DataTable dokNag, System.Data.DataTable dokElem, System.Data.DataTable dokVat, System.Data.DataTable dokAtr, System.Data.DataTable dokZal, System.Data.DataTable dokZam, System.Data.DataTable dokZamElem, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, System.Data.DataTable companyData, string token)
        {
            string out_;
            if (ksefType != null)
            {
                // This overload targets ValidateInvoiceDataTable rather than ValidateInvoice. The
                // seven document tables, dokNag through dokZamElem, go before the connection
                // factories.
                var method = ksefType.GetMethod("ValidateInvoiceDataTable");
                if (method != null)
                {
                    object[] parametersArray = new object[] { nip, productionMode, productionModeTest, dokNag, dokElem, dokVat, dokAtr, dokZal, dokZam, dokZamElem, companyConnectionFactory, configConnectionFactory, companyData, token };
                    out_ = (string)method.Invoke(ksefInstance, parametersArray);
                    return out_;
                }
            }
            
            out_ = string.Empty;

            return out_;
        }

        public X509Certificate2 GetCertificate()
        {
            X509Certificate2 certificate = null;
            if (ksefType != null)
            {
                object instance = ksefType.GetMethod("GetCertificate").Invoke(ksefInstance, null);
                if (instance != null)
                {
                    // A non-null result is cast directly, so an object of another type throws
                    // InvalidCastException; null, or no loaded type, gives null.
                    certificate = (X509Certificate2)instance;
                }
            }

            return certificate;
        }

        #endregion

        #region KSeFImporter

        public void CreateImporter(int _mode, string _licenceServer, string _licenceNumber, string _nip, string _token, bool _CIV, object _kSeFServiceCIV, string _path, bool _prawoDoKSeF, bool _prawoDoZakupu, bool _prawoDoSprzedazy, EventHandler<object> _onBeforeInvoiceReceiveEventHandler, EventHandler<object> _onNewInvoiceEventHandler, EventHandler<object> _onErrorEventHandler, Func<IDbConnection> _getConnectionFactory)
        {
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("CreateImporter");
                // The three event handlers and the connection factory are handed to the target
                // unchanged; this wrapper neither subscribes to them nor keeps them.
                object[] parametersArray = new object[] { _mode, _licenceServer, _licenceNumber, _nip, _token, _CIV, _kSeFServiceCIV, _path, _prawoDoKSeF, _prawoDoZakupu, _prawoDoSprzedazy, _onBeforeInvoiceReceiveEventHandler, _onNewInvoiceEventHandler, _onErrorEventHandler, _getConnectionFactory };
                method.Invoke(ksefInstance, parametersArray);
            }
        }

        public bool SessionInitialized()
        {
            bool init = false;

            if (ksefType != null)
            {
                object instance = ksefType.GetMethod("SessionInitialized").Invoke(ksefInstance, null);
                // A null result counts as false; any other value goes through Convert.ToBoolean,
                // which throws for types it cannot convert.
                init = instance != null ? Convert.ToBoolean(instance) : false;
            }

            return init;
        }

        public void TerminateSession()
        {
            if (ksefType != null)
            {
                // Acts on the shared ksefInstance, so it reaches the same target object that
                // earlier calls through this handler used.
                ksefType.GetMethod("TerminateSession").Invoke(ksefInstance, null);
            }
        }

        public void GetByDateRange(int _dateType, DateTime _dateFrom, DateTime _dateTo)
        {
            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetByDateRange");
                object[] parametersArray = new object[] { _dateType, _dateFrom, _dateTo };
                // _dateType is passed as an int; the method returns nothing, so any result of the
                // target call is dropped.
                method.Invoke(ksefInstance, parametersArray);
            }
        }

        public int GetByCriteria(string _nip, string _invoiceNumber, string _ksefReferenceNumber, DateTime _dateFrom, DateTime _dateTo)
        {
            int count = 0;

            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetByCriteria");
                object[] parametersArray = new object[] { _nip, _invoiceNumber, _ksefReferenceNumber, _dateFrom, _dateTo };
                // Convert.ToInt32 maps a null result to 0, matching the default when no type is
                // loaded.
                count = System.Convert.ToInt32(method.Invoke(ksefInstance, parametersArray));
            }

            return count;
        }

        public string GetInvoice(string _ksefReferenceNumber)
        {
            string invoice = "";

            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetInvoice");
                object[] parametersArray = new object[] { _ksefReferenceNumber };
                // ?.ToString() yields null for a null result, while a missing type leaves the
                // empty string, so callers can receive either.
                invoice = method.Invoke(ksefInstance, parametersArray)?.ToString();
            }

            return invoice;
        }

        public object GetInvoiceAsObject(string _ksefReferenceNumber)
        {
            object invoice = null;

            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetInvoiceAsObject");
                object[] parametersArray = new object[] { _ksefReferenceNumber };
                // The result is passed through untyped; it is null both when no type is loaded and
                // when the target returns null.
                invoice = method.Invoke(ksefInstance, parametersArray);
            }

            return invoice;
        }

        public object GetInvoiceFromJson(string _json)
        {
            object invoice = null;

            if (ksefType != null)
            {
                var method = ksefType.GetMethod("GetInvoiceFromJson");
                object[] parametersArray = new object[] { _json };
                // Same untyped pass-through as GetInvoiceAsObject, with the JSON text as the only
                // argument.
                invoice = method.Invoke(ksefInstance, parametersArray);
            }

            return invoice;
        }

        public string TransformInvoiceXMLToHTML(string invoiceXml)
        {
            string invoice = "";

            if (ksefType != null)
            {
                var method = ksefType.GetMethod("TransformInvoiceXMLToHTML");
                object[] parametersArray = new object[] { invoiceXml };
                // Same mapping as GetInvoice: null from the target gives null, no loaded type
                // gives an empty string.
                invoice = method.Invoke(ksefInstance, parametersArray)?.ToString();
            }

            return invoice;
        }

        #endregion

        protected override void UpdateAssemblyVersion()
        {
            if (OptimaContext.Instance.LoginData.CIV)
            {
                base.UpdateAssemblyVersion();
                return;
            }

            // Runs only for a login without CIV. It builds the service object with the current
            // login and the library name "KSeF" and executes it before the database check below.
            OP_DBIMPLib.PobierzBibliotekeUslugi aktualizator = new OP_DBIMPLib.PobierzBibliotekeUslugi()
            {
                Login = OptimaContext.Instance.LoginData.Login,
                NazwaBiblioteki = "KSeF",
            };

            try
            {
                aktualizator.Wykonaj();
            }
            catch (Exception ex)
            {
                // Both null checks guard only the message, so a context without a MessageShower
                // still reaches the logging line. The method then carries on after the error.
                if (OptimaContext.Instance != null && OptimaContext.Instance.MessageShower != null)
                {
                    OptimaContext.Instance.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.KSeF_35116);
                }
                log4net.LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików KSeF", ex);
            }

            // The IF EXISTS query yields 1 or 0. Only 0, meaning no CDN.DaneBinarne row with type
            // 12 and name 'KSeF', leads to the base refresh below.
            int KSeFLibCount = Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='KSeF') SELECT 1 ELSE SELECT 0", true));

            if (KSeFLibCount == 0)
            {
                base.UpdateAssemblyVersion();
            }
        }
    }
}
