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
		Promotion = 3
	}
}
