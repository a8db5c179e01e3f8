namespace Optima.Common.Licensing
{
	/// <summary>
	/// Unknown is -1, so the default value 0 already means Ok.
	/// </summary>
	public enum HASPKeyState
	{
		Unknown = -1,
		Ok = 0,
		Error = 1,
		Demo = 2,
		Promotion = 3,
		/// <summary>A normal key (neither demo nor promotion).</summary>
		Normal = Ok,
		/// <summary>The key is below the minimum the program needs: no licence, read only.</summary>
		LessThanMinimum = 4,
		/// <summary>The key does not allow the network module being used.</summary>
		AccessingNetworkModuleNotAllowed = 5,
		/// <summary>Names callers use for the states above.</summary>
		OK = Ok,
		Correct = Ok,
		Trial = Demo,
		ReadOnlyMode = LessThanMinimum
	}
}
