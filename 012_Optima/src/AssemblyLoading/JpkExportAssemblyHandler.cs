/*
 * Wraps a JPK module that is loaded at runtime and drives it entirely through reflection. The
 * constructor asks the base handler for the assembly under the name "JPK". It resolves the types
 * JPK.JPK and JPK.JpkFileExporter and creates one JPK.JPK instance. Every later call looks members
 * up by name and invokes them either on that instance or on the exporter object the instance
 * exposes through its FileExporter property. Generation and schema calls go to the JPK.JPK
 * instance, while file add, delete, send, UPO and signature calls go to the exporter. When the
 * assembly or type is absent, the forwarding members do nothing or return a fixed default instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;

namespace AssemblyLoading
{
    [Localizable(false)]
    internal class JpkExportAssemblyHandler : DynamicAssemblyHandler
    {
        /// <summary>
        /// Null when the base handler returns no assembly; the constructor resolves the fields
        /// below only when this is set.
        /// </summary>
        private Assembly jpkAssembly;

        /// <summary>
        /// Resolved type JPK.JPK. Every forwarding member tests this field as its "module loaded"
        /// check, so a null here turns them into no-ops or defaults.
        /// </summary>
        private Type jpkType;

        /// <summary>
        /// The single JPK.JPK object created in the constructor; all JPK.JPK-level calls and the
        /// FileExporter lookup share its state for the handler's lifetime.
        /// </summary>
        private object jpkInstance;

        /// <summary>
        /// Used only to find exporter methods by name; the object they run on comes from
        /// FileExporter, so file operations need both this and jpkType to be non-null.
        /// </summary>
        private Type fileExporterType;

        public object BussinesObject
        {
            get
            {
                // Like the other members, this returns null when the module did not load.
                if (jpkType != null)
                {
                    // Read from the live instance on each access, so changes made inside the
                    // module show up without any caching here.
                    return jpkType.GetProperty("BussinesObject").GetValue(jpkInstance, null);
                }
                return null;
            }
            set
            {
                if (jpkType != null)
                {
                    jpkType.GetProperty("BussinesObject").SetValue(jpkInstance, value, null);
                }
            }
        }

        public Optima.Common.Logic.JPK.IJpkConfig Config
        {
            get
            {
                if (jpkType != null)
                {
                    // Unwraps twice: the module's Config value is cast to IJpkConfig and its
                    // JpkConfigInstance is returned, so a module value that is not an IJpkConfig
                    // yields null.
                    Optima.Common.Logic.JPK.IJpkConfig jpkConfig = jpkType.GetProperty("Config").GetValue(jpkInstance, null) as Optima.Common.Logic.JPK.IJpkConfig;
                    if (jpkConfig != null)
                    {
                        return jpkConfig.JpkConfigInstance as Optima.Common.Logic.JPK.IJpkConfig;
                    }
                    return null;
                }
                return null;
            }
            set
            {
                if (jpkType != null)
                {
                    // Stores the inner JpkConfigInstance rather than the wrapper, which is why the
                    // getter unwraps; value must be non-null when the module is loaded.
                    jpkType.GetProperty("Config").SetValue(jpkInstance, value.JpkConfigInstance, null);
                }
            }
        }

        public object FileExporter
        {
            get
            {
                if (jpkType != null)
                {
                    // Not cached: each file operation below re-reads this property, so it acts on
                    // whatever exporter the JPK.JPK instance currently holds.
                    return jpkType.GetProperty("FileExporter").GetValue(jpkInstance, null);
                }
                return null;

            }
        }

        public JpkExportAssemblyHandler(IDataContext dataContext) :
            base(dataContext, "JPK")
        {
            // The false argument goes straight to the base loader; if it yields null, none of the
            // fields below are set and the handler stays inert.
            jpkAssembly = this.GetAssembly(false);
            if (jpkAssembly != null)
            {
                jpkType = jpkAssembly.GetType("JPK.JPK");
                // The created object is kept and reused by every later JPK.JPK-level call.
                jpkInstance = jpkAssembly.CreateInstance("JPK.JPK");
                fileExporterType = jpkAssembly.GetType("JPK.JpkFileExporter");
            }
        }

        public void Generuj()
        {
            if (jpkType != null)
            {
                jpkType.GetMethod("Generuj").Invoke(jpkInstance, null);
            }
        }

        public void GenerujV7(object login, DateTime date, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, object optimaProcessLog)
        {
            if (jpkType != null)
            {
                // The parameters array must match the module method's signature in order and type;
                // MethodInfo.Invoke throws on a count or type mismatch.
                MethodInfo methodInfo = jpkType.GetMethod("GenerujV7");
                object[] parameters =
                {
                    login,
                    date,
                    companyConnectionFactory,
                    configConnectionFactory,
                    optimaProcessLog
                };
                methodInfo.Invoke(jpkInstance, parameters);
            }
        }

        public void GenerujJpkV7(object login, DateTime date, int submissionMode, int submissionPurpose, int jpkId, int dknId, bool civ, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, object optimaProcessLog, object rdpFile)
        {
            if (jpkType != null)
            {
                MethodInfo methodInfo = jpkType.GetMethod("GenerujJpkV7");
                object[] parameters =
                {
                    login,
                    date,
                    submissionMode,
                    submissionPurpose,
                    jpkId,
                    dknId,
                    civ,
                    companyConnectionFactory,
                    configConnectionFactory,
                    optimaProcessLog,
                    rdpFile
                };
                // Value-type arguments such as submissionMode and civ are boxed into the array,
                // and any exception raised inside the module reaches the caller wrapped in
                // TargetInvocationException.
                methodInfo.Invoke(jpkInstance, parameters);
            }
        }

        public string GetSchema(int documentJpkType)
        {
            // Starts as an empty string so an unloaded module yields ""; once invoked, a result
            // that is not a string becomes null through the as cast.
            object result = "";
            if (jpkType != null)
            {
                MethodInfo methodInfo = jpkType.GetMethod("GetSchema");
                object[] parameters =
                {
                        documentJpkType
                    };
                result = methodInfo.Invoke(jpkInstance, parameters);
            }
            return result as string;
        }

        public int DodajPlik(string xmlFileName, int rodzajWysylki = 1)
        {
            // The -1 default survives Convert.ToInt32 when the module or exporter is missing; a
            // null result from the module converts to 0 instead. For example, an unloaded module
            // gives -1.
            object result = -1;
            if (jpkType != null && fileExporterType != null)
            {
                // The exporter method is optional: if the exporter type lacks it, the call is
                // skipped and the default stands.
                MethodInfo methodInfo = fileExporterType.GetMethod("DodajPlik");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        xmlFileName,
                        rodzajWysylki
                    };
                    // Invoked on the object read from FileExporter, not on jpkInstance.
                    result = methodInfo.Invoke(FileExporter, parameters);
                }
            }

            return Convert.ToInt32(result);
        }

        public void AktualizujScalonePliki(int noweId, List<int> ids)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("AktualizujScalonePliki");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        noweId,
                        ids
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public void UsunPlik(object xmlFileID)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("UsunPlik");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        xmlFileID
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public void CzyMoznaUsunacPlikThrowEx(object xmlFileID)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("CzyMoznaUsunacPlikThrowEx");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        xmlFileID
                    };
                    // Any return value is discarded; the call matters only for the exception it
                    // may raise, which reaches the caller wrapped in TargetInvocationException.
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public bool WyslijPliki(object[] selectedItems, int typWysylki, bool validateXML, bool throwException, string thumbprint)
        {
            bool result = false;
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("WyslijPliki");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        selectedItems,
                        typWysylki,
                        validateXML,
                        throwException,
                        thumbprint
                    };
                    // Convert.ToBoolean maps a null result to false, the same value returned when
                    // the exporter is unavailable.
                    result = Convert.ToBoolean(methodInfo.Invoke(FileExporter, parameters));
                }
            }
            return result;
        }

        public bool WyslijPlikCUK(byte[] xml, int typWysylki, int id, int opeId)
        {
            bool result = false;
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("WyslijPlikCUK");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        xml,
                        typWysylki,
                        id,
                        opeId
                    };
                    result = Convert.ToBoolean(methodInfo.Invoke(FileExporter, parameters));
                }
            }
            return result;
        }

        public void OdbierzUPO(object[] selectedItems, string jpkPath)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("OdbierzUPO");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        selectedItems,
                        jpkPath
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public void OdbierzUPOCUK(int dekId, string jpkPath, int opeId)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("OdbierzUPOCUK");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        dekId,
                        jpkPath,
                        opeId
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public void UsunCertyfikat()
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("UsunCertyfikat");
                if (methodInfo != null)
                {
                    methodInfo.Invoke(FileExporter, null);
                }
            }
        }

        public string PrzygotujPlikDoEPuap(object selectedItem)
        {
            // string.Empty is the fallback when the exporter or method is missing; otherwise the
            // module's result is turned into text with ToString.
            object result = string.Empty;
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("PrzygotujPlikDoEPuap");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                       selectedItem
                    };
                    result = methodInfo.Invoke(FileExporter, parameters);
                }
            }
            return result.ToString();
        }

        public void PrzygotujPodpisDoNiekwalifikowanego(string nip, string pesel, string imie, string nazwisko, DateTime dataUr, decimal kwota)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("PrzygotujPodpisDoNiekwalifikowanego");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        nip,
                        pesel,
                        imie,
                        nazwisko,
                        dataUr,
                        kwota
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public void DodajPodpisanyPlik(object selectedItem, string xmlFileName)
        {
            if (jpkType != null && fileExporterType != null)
            {
                MethodInfo methodInfo = fileExporterType.GetMethod("DodajPodpisanyPlik");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                        selectedItem,
                        xmlFileName
                    };
                    methodInfo.Invoke(FileExporter, parameters);
                }
            }
        }

        public int JpkVatFileVersion(string xmlFileName)
        {
            // 0 means the module, type or method was not found; otherwise the module's answer is
            // converted with Convert.ToInt32.
            int version = 0;
            if (jpkType != null)
            {
                MethodInfo methodInfo = jpkType.GetMethod("JpkVatFileVersion");
                if (methodInfo != null)
                {
                    object[] parameters =
                    {
                       xmlFileName
                    };
                    version = Convert.ToInt32(methodInfo.Invoke(jpkInstance, parameters));
                }
            }
            return version;
        }

        protected override void UpdateAssemblyVersion()
        {
            // Runs PobierzBibliotekeUslugi for the current login with the library name JPK before
            // deciding whether the base version update is needed.
            OP_DBIMPLib.PobierzBibliotekeUslugi pobierzBiblioteke = new OP_DBIMPLib.PobierzBibliotekeUslugi();
            pobierzBiblioteke.Login = OptimaContext.Instance.LoginData.Login;
            pobierzBiblioteke.NazwaBiblioteki = "JPK";
            // A failure is shown to the user and logged but not rethrown, so the database check
            // below runs in every case.
            try
            {
                pobierzBiblioteke.Wykonaj();
            }
            catch (Exception ex)
            {
                OptimaContext.Instance.MessageShower.ShowMessage(Optima.Common.OptimaMessageId._0000075EL);
                log4net.LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików JPK", ex);
            }
            // The query returns 1 when CDN.DaneBinarne has a row with DAB_Typ 12 and DAB_Nazwa
            // 'JPK' and 0 otherwise. A 0 calls base.UpdateAssemblyVersion, while a 1 skips it.
            if (Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='JPK') SELECT 1 ELSE SELECT 0", true)) == 0)
            {
                base.UpdateAssemblyVersion();
            }
        }
    }
}
