/*
 * Exception that carries a message and wraps an inner exception as its cause.
 */
using System;

namespace MailClient
{
	public class AuthenticateUserException:Exception
	{
		public AuthenticateUserException(string msg, Exception innerEx) : base(msg, innerEx)
		{

		}
	}
}
