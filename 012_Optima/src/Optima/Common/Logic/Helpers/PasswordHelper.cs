/*
 * Checks operator passwords, changes a service password, and generates or tests passwords. The
 * instance methods read Ope_Haslo and Ope_HasloChk for the operator through the context's SQL
 * utilities, and the context's PasswordManager verifies them; each call queries the database
 * again. On success, the service password change through SoaHelper restarts the related Windows
 * service. The static methods need no context.
 */
namespace Optima.Common.Logic.Helpers
{
	#region Using Directives

	using System;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using System.Text.RegularExpressions;
	using System.Security;
	using System.Security.Cryptography;
	using System.Web.Security;
	using Optima.Common;
	using Optima.Common.Helpers;
	using Optima.Common.Logic.ExternalApp;

	#endregion
	
	[Localizable(false)]
	public class PasswordHelper
	{
		private readonly OptimaContext _context;
		public PasswordHelper(OptimaContext context)
		{
			this._context = context;
		}

		public bool PasswordCanBeEmpty(int opeId)
		{
			string password;
			// The return value is the Ope_Haslo column and the out value is Ope_HasloChk; they
			// reach PasswordManager in that order.
			string hashValue = GetPasswordAndHashValue(opeId, out password);
			return _context.OptimaAccess.PasswordManager.VerifyPasswordIfEmpty(hashValue, password);
		}

		public bool PasswordCannotBeEmpty(int opeId)
		{
			return !PasswordCanBeEmpty(opeId);
		}

		public bool PasswordIsValid(int opeId, string newPass)
		{
			string password;
			string hashValue = GetPasswordAndHashValue(opeId, out password);
			return _context.OptimaAccess.PasswordManager.VerifyPassword(hashValue, password, newPass);
		}

		private string GetPasswordAndHashValue(int opeId, out string hashValue)
		{
			string ope_haslo = string.Empty;
			hashValue = string.Empty;
			string sql = @"SELECT Ope_Haslo, Ope_HasloChk FROM cdn.Operatorzy WHERE Ope_OpeId = @opeId";

			// Anything but a two-value row, such as an unknown operator id, leaves both results as
			// empty strings.
			object[] oA = _context.Data.SqlUtils.GetSqlValues(sql, true, new[] { new SqlParameter("@opeId", opeId) });
			if(oA != null && oA.Length == 2)
			{
				ope_haslo = oA[0].GetString();
				hashValue = oA[1].GetString();
			}

			return ope_haslo;
		}
		
		/// <summary>
		/// Zmiana hasła dla Optima Start and Optima Assistant Services.
		/// </summary>
		/// <param name="opeId">Id operatora</param>
		/// <param name="newPassword">Nowe hasło</param>		
		public bool ChangePasswordOnSoa(int opeId, SecureString newPassword)
		{
			bool soaPasswordChanged = new SoaHelper(_context).ChangePassword(opeId, newPassword);

			// Jeżeli udało się zmienić hasło to wyślij pojedyncze żądanie do właściwej usługi Windows
			if(soaPasswordChanged)
				new WindowsServiceHelper(WindowsServicesConstValues.SoaServiceName, WindowsServicesConstValues.SoaServiceDesc).RestartService(_context);
            
            return soaPasswordChanged;
		}

        public static string GeneratePasswordWithSpecialCharacters()
        {
			var regUpper = "[A-Z]";
			var regLower = "[a-z]";
			var regSpecial = @"['!@#$%^&*()_+-=\[\]{};:<>|./?]";
			// GeneratePassword yields eight characters with at least one non-alphanumeric; the
			// steps below add the missing letter case.
			var password = Membership.GeneratePassword(8, 1);
			// if there is no uppercase letter in new password
			// replace first lowercase letter with random uppercase
			int upperCount = Regex.Matches(password, regUpper).Count;
			int lowerCount = Regex.Matches(password, regLower).Count;
			if(upperCount > 0 && lowerCount > 0) return password;
			// Counts are not recomputed after a replacement. With no uppercase letter and at most
			// one lowercase letter, the first regSpecial match is replaced instead, so a lone
			// lowercase letter stays. "a8$9!b3%" has two lowercase letters, so its "a" becomes a
			// random uppercase letter.
			if(upperCount == 0)
			{
				string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				if(lowerCount > 1)
				{
					Regex r = new Regex(regLower);
					password = r.Replace(password, chars[SecureNext(chars.Length)].ToString(), 1);
				}
				else
				{
					Regex r = new Regex(regSpecial);
					password = r.Replace(password, chars[SecureNext(chars.Length)].ToString(), 1);
				}
			}
			//// if there is no lowercase letter in new password
			//// replace first uppercase letter with random lowercase
			if(lowerCount == 0)
			{
				string chars = "abcdefghijklmnopqrstuvwxyz";
				if(upperCount>1)
				{
					Regex r = new Regex(regUpper);
					password = r.Replace(password, chars[SecureNext(chars.Length)].ToString(), 1);
				}
				else
				{
					Regex r = new Regex(regSpecial);
					password = r.Replace(password, chars[SecureNext(chars.Length)].ToString(), 1);
				}
			}
			return password;
        }

		private static int SecureNext(int maxValue)
		{
			using(var rng = new RNGCryptoServiceProvider())
			{
				var bytes = new byte[4];
				rng.GetBytes(bytes);
				// Four random bytes read as an unsigned integer, taken modulo maxValue, give 0 to
				// maxValue - 1; maxValue must be positive.
				return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
			}
		}

		public static bool CheckMinStrenghtPassword(string passowrd)
		{
			bool hasLowerCase = false;
			bool hasUpperCase = false;
			bool hasSpecialChar = false;
			string specialChars = @"['!@#$%^&*()_+-=[]{};:<>|./?]";

			// Each character counts for one category only, checked as lower, then upper, then
			// listed special; digits add nothing. So "Haslo!23" passes and "Abcdefg1" fails. The
			// method returns once all three are found.
			if (passowrd.Length >= 8)
			{
  			foreach(var i in passowrd.ToCharArray())
				{
					if(Char.IsLower(i))
						hasLowerCase = true;
					else if(Char.IsUpper(i))
						hasUpperCase = true;
					else if(specialChars.Contains(i.ToString()))
						hasSpecialChar = true;
					if(hasUpperCase && hasLowerCase && hasSpecialChar)
						return true;
				}
			}
			return false;
		}
	}
}
