/*
 * Keeps one password per user code, saved and loaded as a char array or a SecureString, and
 * deletable.
 */
using System.Security;

namespace Optima.Common.Logic.KSeF
{
    public interface IPasswordStore
    {
        void Save(string userCode, char[] password);
        char[] Load(string userCode);
        void Delete(string userCode);
        void SaveSecureString(string userCode, SecureString password);
        SecureString LoadSecureString(string userCode);
    }
}
