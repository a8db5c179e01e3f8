using System;
using System.Linq;
using Optima.Common;
using Optima.ERP;

namespace Priteno.Common.View.WinForms.Components
{
	/// <summary>
	/// The module rules SetCheckBoxes asks (declared nowhere in the sources; written from their callers and the fields of
	/// this provider). Where the sources hold no rule (the full-analyses module list, the CIV rule for RM) every module
	/// passes; see the report of session 6.
	/// </summary>
	public partial class OpCheckBoxModuleExtensionProvider
	{
		/// <summary>
		/// Priteno only: a module outside the simplified version's list rules the simplified version out (as the
		/// ModuleCollection setter does for its checkbox).
		/// </summary>
		private void ApplyPritenoAccesRigths(ModuleCollection modules, ref bool simplifiedVersionChecked)
		{
			if (ErpInfo.IsPriteno && simplifiedVersionChecked)
			{
				simplifiedVersionChecked = !modules.ContainsAnyOf(((Module[])Enum.GetValues(typeof(Module))).Except(_simplifiedVersionModules).ToArray());
			}
		}

		/// <summary>SetCIV(disableAll): with disableAll no module checkbox is enabled in CIV.</summary>
		private bool CanBeEnabledInCiv(Module module)
		{
			return !_disableAll;
		}

		private bool IsInEnabledModulesListForFullAnalysesMenu(Module module)
		{
			return true;
		}

		private bool AllowModuleCheckBoxIfCivAndRM(Module module, ModuleCollection modules, bool simplifiedVersionChecked)
		{
			return true;
		}
	}
}
