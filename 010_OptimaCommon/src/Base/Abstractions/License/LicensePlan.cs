namespace Optima.Base.Abstractions.License
{
	/// <summary>
	/// Licence plan of a login: perpetual (standard) licences bought per module, or a subscription. Several names of
	/// one plan share its value, as the callers use them.
	/// </summary>
	public enum LicensePlan
	{
		/// <summary>Perpetual licences: each module of the key is bought for good. The default value (012 OptimaServices
		/// picks the standard licence state for it).</summary>
		Standard = 0,
		/// <summary>A CIV session: 010 OptimaAccess answers Standard for it, 013 LoginPresenter None.</summary>
		None = Standard,
		Perpetual = Standard,
		Optima = Standard,
		/// <summary>ModuleManager: the plan whose selection goes to the licence modules.</summary>
		Variant_1 = Standard,

		/// <summary>Subscription: modules come with the subscription of the key.</summary>
		Subscription = 2,
		/// <summary>ModuleManager: the plan whose selection goes to the operator modules.</summary>
		Variant_2 = Subscription,

		/// <summary>No key server could be asked (no company chosen, or the key server did not answer): the perpetual
		/// plan, as 010 OptimaAccess.GetLicensePlan answers for a key it cannot tell to be a subscription and 012
		/// LoginService.TryLoginDomain applies for a login without a licence.</summary>
		NoKeyLicensing = Standard,

		/// <summary>Base plan: keeps the full analysis menu.</summary>
		Base = 4,

		/// <summary>Ede plan: every database is listed.</summary>
		Ede = 5
	}
}
