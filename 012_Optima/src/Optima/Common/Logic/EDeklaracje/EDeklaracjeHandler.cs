/*
 * Gives the program access to a dynamically loaded EDeklaracje library and exposes that access to
 * COM clients. EDeklaracjeHandler gets the assembly from its DynamicAssemblyHandler base, finds
 * the type EDeklaracje.SchemaRepository in it and calls that type's public static methods by
 * reflection. When the assembly or the type is absent, it returns an empty string or false.
 * SchemaRepository wraps one handler per instance and turns any exception into a stored error
 * status and message, which callers read with GetState and GetMessage after each call.
 */
using System;
using System.Reflection;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.DataAccess;
using OP_DBIMPLib;

namespace Optima.Common.Logic.EDeklaracje
{
    public class EDeklaracjeHandler : DynamicAssemblyHandler
    {
        /// <summary>
        /// Static, so every handler instance shares it. Once it is set, every later
        /// UpdateAssemblyVersion call returns at once.
        /// </summary>
        private static bool libraryAccessibilityChecked = false;

        public EDeklaracjeHandler(IDataContext dataContext)
            : base(dataContext, "EDeklaracje")
        { }

        public static bool LibraryAccessibilityChecked { get { return libraryAccessibilityChecked; } }

        public string GetSchema(string name)
        {
            Assembly assembly = GetAssembly(false);
            if (assembly != null)
            {
                Type type = assembly.GetType("EDeklaracje.SchemaRepository");
                if (type != null)
                {
                    // The result is cast to string. Exceptions from the library method come out of
                    // InvokeMember wrapped in TargetInvocationException and are not caught here.
                    return (string)(type.InvokeMember("GetSchema", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { name }));
                }
            }
            // Reached when the assembly cannot be obtained or does not contain the type. An empty
            // result therefore does not by itself mean an exception happened.
            return string.Empty;
        }

        public string GetNamespace(long TypDeklaracji, long Wersja, long Rok, long Miesiac)
        {
            Assembly assembly = GetAssembly(false);
            if (assembly != null)
            {
                Type type = assembly.GetType("EDeklaracje.SchemaRepository");
                if (type != null)
                {
                    return (string)(type.InvokeMember("GetNamespace", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { TypDeklaracji, Wersja, Rok, Miesiac }));
                }
            }
            return string.Empty;
        }

        public bool AppendAnnex(int prentTypDeklar, int parentWersja, object parentDekl, int annexTypDeklar, object annex)
        {
            Assembly assembly = GetAssembly(false);
            if (assembly != null)
            {
                Type type = assembly.GetType("EDeklaracje.SchemaRepository");
                if (type != null)
                {
                    return (bool)(type.InvokeMember("AppendAnnex", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { prentTypDeklar, parentWersja, parentDekl, annexTypDeklar, annex }));
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the library refresh once. The service object gets the current login and the library
        /// name, then Wykonaj runs, and only after that the base version update. If either step
        /// throws, the finally block still sets the flag, so the exception propagates but the
        /// refresh is never retried.
        /// </summary>
        protected override void UpdateAssemblyVersion()
        {
            if (libraryAccessibilityChecked) return;

            try
            {
                OptimaContext optimaContext = OptimaContext.Instance;
                IPobierzBibliotekeUslugi Up = new PobierzBibliotekeUslugiClass();
                Up.Login = optimaContext.LoginData.Login;
                Up.NazwaBiblioteki = "EDeklaracje";
                Up.Wykonaj();

                base.UpdateAssemblyVersion();
            }
            finally
            {
                libraryAccessibilityChecked = true;
            }
        }
    }
}
namespace Optima.Common.Logic.EDeklaracje
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("8F1CD5ED-3827-4BF6-B397-4FAED11B04E6"), ComVisible(true),
     ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ISchemaRepository))]
    [ProgId("CDNNET.SchemaRepository")]
    public class SchemaRepository : ISchemaRepository
    {
        private readonly EDeklaracjeHandler m_eDeklaracjeHandler;

        /// <summary>
        /// Status and message of the most recent call only. Each public call overwrites them first,
        /// so a client must read them before making its next call.
        /// </summary>
        private StatusEnum m_CurrentStatus;
        private string m_CurrentMessage;

        /// <summary>
        /// Each instance builds its own handler over the current OptimaContext data.
        /// AccessibilityChecked reports the static flag, which all instances share.
        /// </summary>
        public SchemaRepository()
        {
            m_eDeklaracjeHandler = new EDeklaracjeHandler(OptimaContext.Instance.Data);
            m_CurrentStatus = StatusEnum.OK;
            m_CurrentMessage = "";
        }

        public bool IsLoaded { get { return m_eDeklaracjeHandler.IsAssemblyLoaded; } }

        public bool AccessibilityChecked { get { return EDeklaracjeHandler.LibraryAccessibilityChecked; } }

        public string GetSchema(string name)
        {
            try
            {
                // Resetting before delegating means a successful call clears an earlier error. An
                // unavailable library still returns an empty string with status OK; only an
                // exception sets Error and stores the exception's message.
                m_CurrentStatus = StatusEnum.OK;
                m_CurrentMessage = "";
                return m_eDeklaracjeHandler.GetSchema(name);
            }
            catch (Exception ex)
            {
                m_CurrentStatus = StatusEnum.Error;
                m_CurrentMessage = ex.Message;
            }
            return "";
        }

        public string GetNamespace(long TypDeklaracji, long Wersja, long Rok, long Miesiac)
        {
            try
            {
                m_CurrentStatus = StatusEnum.OK;
                m_CurrentMessage = "";
                return m_eDeklaracjeHandler.GetNamespace(TypDeklaracji, Wersja, Rok, Miesiac);
            }
            catch (Exception ex)
            {
                m_CurrentStatus = StatusEnum.Error;
                m_CurrentMessage = ex.Message;
            }
            return "";
        }

        public bool AppendAnnex(int prentTypDeklar, int parentWersja, object parentDekl, int annexTypDeklar, object annex)
        {
            try
            {
                m_CurrentStatus = StatusEnum.OK;
                m_CurrentMessage = "";
                return m_eDeklaracjeHandler.AppendAnnex(prentTypDeklar, parentWersja, parentDekl, annexTypDeklar, annex);
            }
            catch (Exception ex)
            {
                // As in GetSchema, an exception here also returns false, so GetState is what tells
                // an exception apart from a false result.
                m_CurrentStatus = StatusEnum.Error;
                m_CurrentMessage = ex.Message;
            }
            return false;
        }

        public StatusEnum GetState()
        {
            return m_CurrentStatus;
        }

        public string GetMessage()
        {
            return m_CurrentMessage;
        }
    }
}
