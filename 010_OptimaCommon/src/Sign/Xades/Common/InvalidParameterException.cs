using System;

namespace Sign.Xades.Common
{
	/// <summary>
	/// A signing parameter or input that cannot be used.
	/// </summary>
	internal class InvalidParameterException : ArgumentException
	{
		public InvalidParameterException(string message) : base(message)
		{
		}
	}
}
