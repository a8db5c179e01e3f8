/*
 * Static logger that prefixes Info, Warning and Error messages and writes each one to the console
 * and, through OutputDebugString, to an attached Windows debugger; the private constructor
 * prevents instances.
 */
using System;
using System.Threading;

namespace AdeClient
{
	internal sealed class Log
	{
		private static Semaphore fa = new Semaphore(1, 1);

		private Log()
		{
		}

		public static void Debug(String str)
		{
		}

		public static void Info(String str)
		{
			Console.WriteLine("Info: " + str);
			NativeMethods.OutputDebugString("Info: " + str);
		}

		public static void Warning(String str)
		{
			Console.WriteLine("Warning: " + str);
			NativeMethods.OutputDebugString("Warning: " + str);
		}

		public static void Error(String str)
		{
			Console.WriteLine("Error: " + str);
			NativeMethods.OutputDebugString("Error: " + str);
		}
	}
}
