using System.IO;
using Optima.Common;
using Optima.Common.Helpers;

namespace Optima.ERP
{
	/// <summary>
	/// Names and paths that depend on the product (ErpInfo.Type); this build is Optima.
	/// Paths without a root are relative to the user's ApplicationData folder.
	/// </summary>
	public static class ErpResources
	{
		/// <summary>The product name texts are written with; ReplaceDefaultErpName swaps it for ErpName.</summary>
		public const string DefaultErpName = CommonConst.DalnerixErpOptima;

		public static string ErpName
		{
			get { return CommonConst.DalnerixErpOptima; }
		}

		public static string ErpShortName
		{
			get { return "Opt!ma"; }
		}

		/// <summary>The program's registry root under HKEY_CURRENT_USER.</summary>
		public static string ApplicationRegistryPathRoot
		{
			get { return new RegistryHelper().ApplicationRegistrySubPath; }
		}

		/// <summary>The folder of the program's own data (logs, traces) under ApplicationData.</summary>
		public static string AppDataPath
		{
			get { return Path.Combine("Dalnerix", ErpShortName); }
		}

		public static string DefaultLogFilePath
		{
			get { return Path.Combine(AppDataPath, "Logs"); }
		}

		public static string PsrAppDataPath
		{
			get { return Path.Combine(AppDataPath, "PSR"); }
		}

		public static string EnvironmentSettingsFilePath
		{
			get { return Path.Combine(AppDataPath, "EnvironmentSettings.xml"); }
		}

		public static string HelpUrl
		{
			get { return "https://help.erp-vendor.example/help/optima/pl/"; }
		}

		/// <summary>Name of the configuration schema for XL cooperation; Optima has none of its own (callers fall back).</summary>
		public static string ConfigurationSchemaName
		{
			get { return string.Empty; }
		}

		/// <summary>Puts the product name in place of {0}.</summary>
		public static string FormatErpName(string text)
		{
			return text == null ? null : string.Format(text, ErpName);
		}

		/// <summary>Puts the running product's name where a text names the default product.</summary>
		public static string ReplaceDefaultErpName(this string text)
		{
			if (string.IsNullOrEmpty(text) || DefaultErpName == ErpName)
				return text;
			return text.Replace(DefaultErpName, ErpName);
		}
	}
}
