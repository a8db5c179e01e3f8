using System;

namespace Optima.Common.Licensing
{
	public static class PrimaModulHrSubscriptionExtensions
	{
		/// <summary>
		/// The HR subscription module a raw key module number (PrimaModulHRSubscription) stands for: HRBasic or HRPro,
		/// whatever the number of workplaces; null for any other number.
		/// </summary>
		public static Module? GetModuleFromRawPrimaModulHrSubscription(this int primaModul)
		{
			if (!Enum.IsDefined(typeof(PrimaModulHRSubscription), primaModul))
				return null;
			return ((PrimaModulHRSubscription)primaModul).ToString().StartsWith("HRPro", StringComparison.Ordinal) ? Module.HRPro : Module.HRBasic;
		}

		/// <summary>
		/// The same for the XL HR subscription numbers (PrimaModulXLHRSubscription).
		/// </summary>
		public static Module? GetModuleFromRawPrimaModulXLHrSubscription(this int primaModul)
		{
			if (!Enum.IsDefined(typeof(PrimaModulXLHRSubscription), primaModul))
				return null;
			return ((PrimaModulXLHRSubscription)primaModul).ToString().StartsWith("XLHRPro", StringComparison.Ordinal) ? Module.HRPro : Module.HRBasic;
		}
	}
}
