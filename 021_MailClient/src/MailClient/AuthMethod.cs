namespace MailClient
{
    /// <summary>
    /// Authentication method ids of a mail account, as the host passes them to SetCredentials and takes them back
    /// from AuthGetStrongestMethodId (6, OAuth2, is the one MailReceiverImap tests for).
    /// </summary>
    public static class AuthMethod
    {
        public const int NONE = 0;
        public const int AUTO = 1;
        public const int DIGEST = 2;
        public const int CRAM = 3;
        public const int LOGIN = 4;
        public const int PLAIN = 5;
        public const int OAUTH2 = 6;
    }
}
