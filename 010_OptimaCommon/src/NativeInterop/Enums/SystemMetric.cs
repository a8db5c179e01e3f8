namespace NativeInterop.Enums
{
	/// <summary>
	/// Indexes of GetSystemMetrics (winuser.h numbering), those of the screen and the session.
	/// </summary>
	internal enum SystemMetric
	{
		SM_CXSCREEN = 0,
		SM_CYSCREEN = 1,
		SM_CXVIRTUALSCREEN = 78,
		SM_CYVIRTUALSCREEN = 79,
		SM_CMONITORS = 80,
		SM_REMOTESESSION = 0x1000
	}
}
