using System;
using Optima.ERP;

namespace Optima.Common.Help
{
	/// <summary>
	/// Addresses of the online help: the main page, a documentation path, a procedure's or help id's page
	/// (with its context) and a message's page. The program's version picks the documentation edition.
	/// </summary>
	public class HelpUrlProvider
	{
		private readonly Version version;

		public HelpUrlProvider(Version version)
		{
			this.version = version;
		}

		public string GetMain()
		{
			return ErpResources.HelpUrl;
		}

		/// <summary>A documentation page, e.g. "dokumentacja/instrukcja-menadzer-kluczy", in the edition of this version.</summary>
		public string GetByPath(string path)
		{
			string edition = version == null ? string.Empty : version.Major + "/";
			return ErpResources.HelpUrl + edition + "index.php/" + (path ?? string.Empty).Trim('/') + "/";
		}

		public string GetById(ProcedureId procedureId, int contextId)
		{
			return GetById((int)procedureId, contextId);
		}

		public string GetById(int helpId, int contextId)
		{
			return ErpResources.HelpUrl + "ogolne/" + helpId + "/" + contextId;
		}

		public string GetByMessageId(OptimaMessageId messageId)
		{
			return ErpResources.HelpUrl + "komunikaty/" + (int)messageId;
		}
	}
}
