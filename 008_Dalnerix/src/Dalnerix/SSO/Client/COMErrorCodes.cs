/*
 * Defines the integer error codes the SSO client reports. Each code passes the same
 * HeaderFlags.Version argument and a number from 512 upward to HeaderFlags.Compose, then casts the
 * result to int. Only SuccessError skips Compose and is a plain zero.
 */
using AutoLogonTokens;
using System;

namespace Dalnerix.SSO.Client
{
    public static class COMErrorCodes
    {
        /// <summary>
        /// Numbers 512 to 519 cover SSO, connection, authorisation, credential, blocking,
        /// certificate and general failures.
        /// </summary>
        public static readonly int SSOGeneralError = (int)HeaderFlags.Compose(HeaderFlags.Version, 512);
        public static readonly int ConnectionError = (int)HeaderFlags.Compose(HeaderFlags.Version, 513);
        public static readonly int SSOUnexpectedError = (int)HeaderFlags.Compose(HeaderFlags.Version, 514);
        public static readonly int UnauthorizedOperationError = (int)HeaderFlags.Compose(HeaderFlags.Version, 515);
        public static readonly int InvalidCredentialsError = (int)HeaderFlags.Compose(HeaderFlags.Version, 516);
        public static readonly int AccountTemporaryBlockedError = (int)HeaderFlags.Compose(HeaderFlags.Version, 517);
        public static readonly int CertificateConfigurationError = (int)HeaderFlags.Compose(HeaderFlags.Version, 518);
        public static readonly int GeneralError = (int)HeaderFlags.Compose(HeaderFlags.Version, 519);

        /// <summary>
        /// Numbers 520 to 526 cover CSM profile and avatar failures plus session and rid expiry.
        /// </summary>
        public static readonly int CSMGeneralError = (int)HeaderFlags.Compose(HeaderFlags.Version, 520);
        public static readonly int CSMUnexpectedError = (int)HeaderFlags.Compose(HeaderFlags.Version, 521);
        public static readonly int CSMInvalidAvatarError = (int)HeaderFlags.Compose(HeaderFlags.Version, 522);
        public static readonly int CSMUserNotFoundError = (int)HeaderFlags.Compose(HeaderFlags.Version, 523);
        public static readonly int SessionExpiredError = (int)HeaderFlags.Compose(HeaderFlags.Version, 524);
        public static readonly int CSMInvalidAvatarSizeError = (int)HeaderFlags.Compose(HeaderFlags.Version, 525);
        public static readonly int RidExpiredError = (int)HeaderFlags.Compose(HeaderFlags.Version, 526);

        /// <summary>
        /// Zero marks success; the static readonly fields above are computed once, when the type is
        /// initialised.
        /// </summary>
        public static readonly Int32 SuccessError = 0;
    }
}
