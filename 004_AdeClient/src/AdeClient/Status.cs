/*
 * Bit-flag message states; All is 63, the OR of the six flags 1 through 32.
 */
using System;
using System.Runtime.InteropServices;

namespace AdeClient
{
	[ComVisible(true)]
	[Flags]
	public enum Status : int
	{
		None = 0,
		Delivered = 1,
		PartiallyDelivered = 2,
		NotYetDelivered = 4,
		TimedOut = 8,
		Deleted = 16,
		Rejected = 32,
		All = 63,
	}
}
