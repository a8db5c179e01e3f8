/*
 * Builds an operator identifier by MD5-hashing the config database name and the operator's Akronim
 * joined by a slash, or returns null when no Akronim is available.
 */
namespace Optima.Common;

public static class OperatorTelemetryId
{
	public static string Get(IOptimaAccess optimaAccess)
	{
		CDNBase.ILogin? loginInfo = optimaAccess?.LoginInfo;
		string? text = loginInfo?.OperatorParam?.Akronim;
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		string fullConfigDatabaseName = optimaAccess.FullConfigDatabaseName;
		string text2 = fullConfigDatabaseName + "/" + text;
		using System.Security.Cryptography.MD5 mD = System.Security.Cryptography.MD5.Create();
		// Encoding.Unicode hashes UTF-16LE bytes, so the same text hashed as UTF-8 would give a
		// different identifier.
		byte[] array = mD.ComputeHash(System.Text.Encoding.Unicode.GetBytes(text2));
		// Removing the dashes turns output like "0A-1B-…" into 32 uppercase hex characters.
		return System.BitConverter.ToString(array).Replace("-", string.Empty);
	}
}
