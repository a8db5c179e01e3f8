/*
 * Exposes a COM-visible JPK export entry point that hands every call to JpkConnectHandler. The
 * handler loads the dynamic assembly registered as "JPK" and creates "JPK.JpkConnect" inside it by
 * name. It then reaches that object's Config, Connect and DatyPlikuJpk members through reflection.
 * If the assembly or type cannot be loaded, the handler's members return null or do nothing.
 * Updating the assembly first runs the library downloader and uses the base update only when no
 * JPK binary row exists.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.DataAccess;
using log4net;
using OP_DBIMPLib;
using System.ComponentModel;
using JpkProxy;
namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Interfejs dla komerecyjnej biblioteki generujacej pliki JPK
    /// </summary>
    [Guid("CDFA05E7-6B56-4E90-9A26-A1D16902238A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IJpkConnect))]
    [ProgId("CDNNET.JPK")]
    [ComVisible(true)]
    public class JpkConnect : IJpkConnect
    {
        JpkConnectHandler jpkConnectHandler;

        /// <summary>
        /// Standardowy konstruktor
        /// </summary>
        public JpkConnect()
        {
            // The handler is built once per COM object, so the assembly lookup and instance
            // creation happen here, not per call.
            jpkConnectHandler = new JpkConnectHandler(OptimaContext.Instance.Data);
        }

        /// <summary>
        /// Odpowiada za wyeksportowanie pliku XML JPK
        /// </summary>
        /// <param name="jpkIds">Id rekordów</param>
        /// <param name="OutputFileName">Pełna nazwa pliku JPK, do którego system ma zapisać dane eksportowane z programu</param>
        /// <returns></returns>
        public int[] Connect(object[] jpkIds, string OutputFileName)
        {
            return jpkConnectHandler.Connect(jpkIds, OutputFileName);
        }

        /// <summary>
        /// Parametry konfiguracji biblioteki JPK
        /// </summary>
        public IJpkConfig Config
        {
            get { return jpkConnectHandler.Config; }
            set { jpkConnectHandler.Config = value; }
        }

        /// <summary>
        /// Zwraca daty na podstawie Id dokumentu
        /// </summary>
        /// <param name="Id">Id dokumentu JPK</param>
        /// <returns></returns>
        public DateTime[] DatyPlikuJpk(int Id)
        {
            return jpkConnectHandler.DatyPlikuJpk(Id);
        }
    }
}

namespace JpkProxy
{
    /// <summary>
    /// Wrapper generycznie wywołujący .Net-owy assembly dynamiczny.
    /// </summary>
    /// <remarks>
    /// Szczegóły dot. tej klasy patrz IDynamicAssemblyHandler.
    /// </remarks>
    [Localizable(false)]
    class JpkConnectHandler : DynamicAssemblyHandler
    {
		private System.Reflection.Assembly assembly;
		private System.Type type;
		private object instance;

		public JpkConnectHandler(IDataContext a) : base(a, "JPK")
		{
			assembly = GetAssembly(false);

			// When no assembly is returned, type and instance stay null, and every member below
			// falls back to null or a no-op.
			if (assembly != null)
			{
				type = assembly.GetType("JPK.JpkConnect");
				instance = assembly.CreateInstance("JPK.JpkConnect");
			}
		}
        public Optima.Common.Logic.JPK.IJpkConfig Config
        {
            get
            {
                if (type != null)
                {
                    // The outer cast yields null when the loaded object's Config is not an
                    // IJpkConfig, and that null is returned by the else branch.
                    var config = type.GetProperty("Config").GetValue(instance, null) as Optima.Common.Logic.JPK.IJpkConfig;
                    if (config != null)
                    {
                        // Callers receive the inner JpkConfigInstance rather than the wrapper the
                        // loaded library exposes.
                        return config.JpkConfigInstance as Optima.Common.Logic.JPK.IJpkConfig;
                    }
                    else
                    {
                        return config;
                    }
                }
                else
                    return null;
            }
            set
            {
                if (type != null)
                {
                    // Mirrors the getter by storing value.JpkConfigInstance, so a null value
                    // throws NullReferenceException once the type is loaded.
                    type.GetProperty("Config").SetValue(instance, value.JpkConfigInstance, null);
                }
            }
        }

        public int[] Connect(object[] jpkIds, string OutputFileName)
        {
            object ret = null;
			if (type != null)
			{
                // The method is looked up by name alone, and its arguments are passed in the order
                // ids, then output file name.
                var method = type.GetMethod("Connect");
				if (method != null)
				{
                    var parametry = new object[] {jpkIds, OutputFileName };
					ret = method.Invoke(instance, parametry);
				}
			}
			// The as-cast gives null when the type or method is missing, or when the call returns
			// something other than int[].
			return ret as int[];
        }

        public DateTime[] DatyPlikuJpk(int Id)
        {
            object ret = null;
            if (type != null)
            {
                var method = type.GetMethod("DatyPlikuJpk");
                if (method != null)
                {
                    var param = new object[] { Id };
                    ret = method.Invoke(instance, param);
                }
            }
            // As with Connect, a missing type or method yields null rather than an exception.
            return ret as DateTime[];
        }
		protected override void UpdateAssemblyVersion()
		{
            // Najpierw musimy zaktualizować definicje
            // Wykonaj podstawowego binarki
            PobierzBibliotekeUslugiClass updater = new PobierzBibliotekeUslugiClass();
            updater.Login = OptimaContext.Instance.LoginData.Login;
            updater.NazwaBiblioteki = "JPK";

			try
			{
				updater.Wykonaj();
			}
			catch (Exception e)
			{
                // The error message depends on the Civ flag of the currently loaded configuration,
                // read through the Config getter above.
                if (Config != null && Config.Civ)
                {
                    OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.JpkAktualizacjaCivError);
                }
                else
                {
                    OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.JpkAktualizacjaButtonError);
                }
				OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.JpkAktualizacjaButtonError);
                LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików JPK", e);
            }
            // The query returns 1 when a matching JPK row exists in CDN.DaneBinarne, otherwise 0.
            int rows = Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='JPK') SELECT 1 ELSE SELECT 0", true));
            // The base update runs only when no stored JPK binary exists, even if the downloader
            // call above failed.
            if (rows == 0)
            {
                base.UpdateAssemblyVersion();
            }
        }
    }
}
