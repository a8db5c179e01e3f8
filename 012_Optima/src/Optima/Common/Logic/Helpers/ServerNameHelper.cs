/*
 * Derives a host name from an SQL Server name, or from a client alias after resolving it through
 * the registry's ConnectTo values.
 */
namespace Optima.Common.Logic.Helpers
{
	public static class ServerNameHelper
	{
		public static string GetHostNameFromSqlServerName(string sqlServerName)
		{
			// Cuts everything from the first backslash or slash, so "SRV\INST" gives "SRV".
			int location = sqlServerName.IndexOfAny(new[] { '\\', '/' });
			if(location >= 0)
				return sqlServerName.Remove(location);
			else
				return sqlServerName;
		}

                public static string GetSqlServerNameFromSqlAlias(string sqlAlias)
                {
                    var serverString = (string)Microsoft.Win32.Registry.GetValue(System.Environment.Is64BitOperatingSystem ? @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\MSSQLServer\Client\ConnectTo" : @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\MSSQLServer\Client\ConnectTo", sqlAlias, null);
                    // The server is the text after the first comma, or the whole value if there is
                    // no comma; an alias not found in the registry is returned as is.
                    return serverString?.Substring(serverString.IndexOf(',') + 1) ?? sqlAlias;
                }

		public static string GetHostNameFromSqlAlias(string sqlAlias)
		{
			return GetHostNameFromSqlServerName(GetSqlServerNameFromSqlAlias(sqlAlias));
		}
	}
}
