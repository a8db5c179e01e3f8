/*
 * Checks and encodes passwords through the application's COM methods. Verification first accepts
 * plain equality when there is no check value, then asks VerifyBase, which signals a mismatch by
 * throwing. EncodePassword creates the check value on demand and hands it back to the caller
 * through the ref argument.
 */
using CDNBase;
using Optima.Common.Messages;
using System;
using System.Runtime.InteropServices;

namespace Optima.Common
{
	public class PasswordManager
	{
		IApplication _application;

		public PasswordManager(IApplication application)
		{
			_application = application;
		}

		public bool VerifyPassword(string correctPassword, string correctPasswordCheck, string testedPassword)
		{
			// Without a check value the stored password is compared as plain text; for example,
			// both empty gives true without any COM call.
			if (String.IsNullOrEmpty(correctPasswordCheck) && testedPassword == correctPassword)
				return true;

			try
			{
				_application.VerifyBase(correctPassword, correctPasswordCheck, testedPassword);
				return true;
			}
			catch (COMException ex)
			{
				// A COM error that maps to the empty-password message counts as success; any other
				// COM error means the password did not match.
				OptimaMessageId? msgId = ex.ErrorCode.ToOptimaMessageId();
				if (msgId.HasValue && msgId.Value == OptimaMessageId.Puste_Haslo_Zabronione)
					return true;
			}

			return false;
        }

		public string EncodePassword(string typedPassword, ref string encodedPasswordCheck)
		{
			// The generated check value is written back to the caller, who must keep it with the
			// encoded password for later verification.
			if (String.IsNullOrEmpty(encodedPasswordCheck))
				encodedPasswordCheck = _application.MakeBase();
			return _application.CodeBase(encodedPasswordCheck, typedPassword);
		}

		public bool VerifyPasswordIfEmpty(string correctPassword, string correctPasswordCheck)
		{
			string emptyPassword = string.Empty;
			if (String.IsNullOrEmpty(correctPasswordCheck) && emptyPassword == correctPassword)
				return true;

			try
			{
				_application.VerifyBase(correctPassword, correctPasswordCheck, emptyPassword);
				return true;
			}
			catch (COMException ex)
			{
				OptimaMessageId? msgId = ex.ErrorCode.ToOptimaMessageId();
				if (msgId.HasValue && msgId.Value == OptimaMessageId.Puste_Haslo_Zabronione)
					return true;
			}

			return false;
		}

		bool VerifyPasswordIfEmptyWithReset(string correctPassword, string correctPasswordCheck, string testedPassword)
		{
			if (String.IsNullOrEmpty(correctPasswordCheck) && testedPassword == correctPassword)
				return true;

			try
			{
				_application.VerifyBase(correctPassword, correctPasswordCheck, testedPassword);
				return true;
			}
			catch (COMException)
			{
			}

			return false;
		}
	}
}
