using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Resources
{
	/// <summary>
	/// Silnie typowany dostęp do zasobów profilu klienta.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
	[DebuggerNonUserCode]
	internal class ClientProfileResources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal ClientProfileResources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("Optima.Common.Logic.AiAgent.ClientProfile.Resources.ClientProfileResources", typeof(ClientProfileResources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string GenerateReportFailed => ResourceManager.GetString("GenerateReportFailed", resourceCulture);
	}

	/// <summary>
	/// Udostępnia komunikaty zasobów innym projektom.
	/// </summary>
	public static class ClientProfileResourcesWrapper
	{
		/// <summary>
		/// Zwraca komunikat o nieudanym wygenerowaniu raportu albo pusty tekst.
		/// </summary>
		public static string GenerateReportFailed() => ClientProfileResources.GenerateReportFailed ?? string.Empty;
	}
}
