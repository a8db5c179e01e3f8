/*
 * Holds fixed 32-bit error codes as signed ints; the unchecked casts let hex values above
 * int.MaxValue wrap to negative numbers instead of failing to compile.
 */
namespace MailClient
{
	internal static class ComUtils
	{
		public static int E_ABORT = unchecked((int)0x80004004);
		public static int ERR_RECORD_NOT_FOUND = unchecked((int)0x80050458);
		public static int ERR_RECORD_ZERO = unchecked((int)0x80050467);
		public static int ERR_CANCEL = unchecked((int) 0x80055A47);
		public static int E_ZOMBIESTATE = unchecked((int)0x8004020A);
	}
}
