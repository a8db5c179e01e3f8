namespace Optima.ERP
{
	/// <summary>
	/// Products that share this code; ErpInfo.Type says which one runs.
	/// </summary>
	public enum ErpType
	{
		Optima,
		XL,
		XLHR,
		Altum,
		AltumHR,
		Enterprise,
		EnterpriseHR,
		Erp,
		ErpGp,
		ErpBase,
		ErpPkk,
		Hr,
		Payroll,
		Mobile
	}

	/// <summary>
	/// The product this build is: Optima.
	/// </summary>
	public static class ErpInfo
	{
		public static ErpType Type
		{
			get { return ErpType.Optima; }
		}

		public static bool IsOptima
		{
			get { return Type == ErpType.Optima; }
		}

		public static bool IsXL
		{
			get { return Type == ErpType.XL || Type == ErpType.XLHR; }
		}

		public static bool IsAltum
		{
			get { return Type == ErpType.Altum || Type == ErpType.AltumHR; }
		}

		public static bool IsEnterprise
		{
			get { return Type == ErpType.Enterprise || Type == ErpType.EnterpriseHR; }
		}

		/// <summary>
		/// Priteno is none of the product types above.
		/// </summary>
		public static bool IsPriteno
		{
			get { return false; }
		}
	}
}
