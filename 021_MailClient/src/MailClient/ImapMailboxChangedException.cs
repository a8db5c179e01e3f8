/*
 * Exception with a fixed message and no inner exception.
 */
using System;

namespace MailClient
{
	internal class ImapMailboxChangedException : Exception
	{
		public ImapMailboxChangedException() : base("Został zmieniony folder na serwerze") { }

	}
}
