namespace Scanning.Twain
{
	/// <summary>
	/// TWAIN capability ids (CAP_*/ICAP_*), stored in TwainCapability.CapabilityId. No caller names one, so none is listed.
	/// </summary>
	internal enum CapabilityCode : short
	{
	}
}
