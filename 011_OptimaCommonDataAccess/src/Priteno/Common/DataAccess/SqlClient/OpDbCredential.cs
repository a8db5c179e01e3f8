/*
 * Immutable pair of a user id and a SecureString password; it keeps the references it is given, so
 * disposing or changing that SecureString elsewhere shows through Password.
 */
using System.Security;

namespace Optima.Common.DataAccess.SqlClient
{
    public class OpDbCredential
    {
        private readonly string userId;
        private readonly SecureString password;

        public OpDbCredential(string userId, SecureString password)
        {
            this.userId = userId;
            this.password = password;
        }

        public string UserId
        {
            get { return userId; }
        }

        public SecureString Password
        {
            get { return password; }
        }
    }
}
