/*
 * Carries the rejected OAuth2 token to a handler and the replacement token back.
 */
using System;

namespace MailClient {
    public class RequestNewTokenEventArgs : EventArgs {
        public string OldToken { get; set; }
        public string NewToken { get; set; }
    }
}
