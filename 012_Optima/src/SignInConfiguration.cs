using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;

/// <summary>
/// Represents the configuration of the sign-in process.
/// </summary>
internal class SignInConfiguration : ISignInConfiguration
{
	#region Properties        
	/// <summary>
	/// Gets a value indicating whether automatic authentication is enabled.
	/// </summary>
	public bool AutoSignIn => false;

	/// <summary>
	/// Represents the current license plan.
	/// </summary>
	public LicensePlan LicensePlan { get => _licensePlan; set => _licensePlan = value; }
	#endregion

	#region Private fields       

	/// <summary>
	/// Left at the enum's default until a value is assigned through the property.
	/// </summary>
	private LicensePlan _licensePlan;
	#endregion
}
