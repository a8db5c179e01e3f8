namespace iKsiegowosc24Service
{
	/// <summary>
	/// Client of the iKsiegowosc24 web service (accounting office portal), at the address given to it.
	/// </summary>
	public partial class iKsiegowosc24Service
	{
	}
}
