using System.Runtime.InteropServices;

namespace Optima.platform
{
	/// <summary>
	/// user32 calls of the platform layer.
	/// </summary>
	internal static class Native
	{
		/// <summary>GetSystemMetrics index: nonzero in a remote desktop session.</summary>
		public const int SM_REMOTESESSION = 0x1000;

		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int nIndex);
	}
}
