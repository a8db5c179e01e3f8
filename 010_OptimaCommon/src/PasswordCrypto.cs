using System;

namespace Optima.Common
{
	/// <summary>
	/// Stands in for the reader of the SQL login that the core keeps encrypted for a database (server, database).
	/// The stored credentials are hidden by the core; no decoder for them is part of this build, so reading them
	/// fails and the caller's error path runs.
	/// </summary>
	public class PasswordCrypto
	{
		private readonly string server;
		private readonly string database;

		public PasswordCrypto(string server, string database, bool encrypt)
		{
			this.server = server;
			this.database = database;
		}

		public string GetUserName()
		{
			throw NoDecoder();
		}

		public System.Security.SecureString GetPassword()
		{
			throw NoDecoder();
		}

		private Exception NoDecoder()
		{
			return new NotSupportedException(string.Format("The stored SQL login of {0} on {1} is encrypted; it cannot be read here.", database, server));
		}
	}
}
