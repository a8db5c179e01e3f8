/*
 * Holds the result of a login-URL request: on success the server's URL, transaction id and
 * provider; on failure a status and a message.
 */
using System;

namespace OAuthProvider.Data
{
    public class LoginUrlResponse
    {
        public ERequestStatus Status { get; set; }
        public LoginUrlViewModel LoginUrlViewModel { get; set; }
        public string Message { get; set; }
    }

    public class LoginUrlViewModel
    {
        public string LoginUrl { get; set; }
        public Guid TransactionId { get; set; }
        public string Provider { get; set; }
    }
}
