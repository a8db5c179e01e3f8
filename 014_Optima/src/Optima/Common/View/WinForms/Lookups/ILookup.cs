namespace Optima.Common.View.WinForms.Lookups
{
	/// <summary>
	/// Delegate for request for a ViewId.
	/// Used in the CommonButtonLookup class to request the ViewId that depends on programmer's input.
	/// </summary>
	public delegate ViewId GetLookupViewId();
}
