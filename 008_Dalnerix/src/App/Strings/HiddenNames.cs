/*
 * Five internal static classes group named string properties by role: texts, communication
 * constants, resource paths, request parameter names and response parameter names. Each getter
 * passes its own property name through nameof to StringDecoder.Hidden, so the resulting
 * NotSupportedException names the property rather than a number.
 */
namespace App.Strings
{
    // Named holders of the same hidden string table as StringDecoder: their values are not in the
    // repo either, so each getter throws.

    internal static class Texts
    {
        /// <summary>
        /// nameof is resolved at compile time, so renaming a property also changes the name shown
        /// in the exception; reading Texts.SSO_KillSession reports SSO_KillSession.
        /// </summary>
        internal static string SSO_AddAppCertificate => throw StringDecoder.Hidden(nameof(SSO_AddAppCertificate));
        internal static string SSO_AddCertificate => throw StringDecoder.Hidden(nameof(SSO_AddCertificate));
        internal static string SSO_AddCertificateMem => throw StringDecoder.Hidden(nameof(SSO_AddCertificateMem));
        internal static string SSO_AuthenticateLocally => throw StringDecoder.Hidden(nameof(SSO_AuthenticateLocally));
        internal static string SSO_AuthenticateUserSP_Mem => throw StringDecoder.Hidden(nameof(SSO_AuthenticateUserSP_Mem));
        internal static string SSO_ClientInitialization => throw StringDecoder.Hidden(nameof(SSO_ClientInitialization));
        internal static string SSO_InitializeAuthentication => throw StringDecoder.Hidden(nameof(SSO_InitializeAuthentication));
        internal static string SSO_KillSession => throw StringDecoder.Hidden(nameof(SSO_KillSession));
        internal static string SSO_LanguageSelection => throw StringDecoder.Hidden(nameof(SSO_LanguageSelection));
        internal static string SSO_PreAuthenticateFromToken => throw StringDecoder.Hidden(nameof(SSO_PreAuthenticateFromToken));
        internal static string SSO_UsedSSOLoadBalancer => throw StringDecoder.Hidden(nameof(SSO_UsedSSOLoadBalancer));
    }

    /// <summary>
    /// These are expression-bodied properties, so they throw on every read and never cache a value;
    /// merely referencing the class does not throw.
    /// </summary>
    internal static class CommunicationConsts
    {
        internal static string DefaultLang => throw StringDecoder.Hidden(nameof(DefaultLang));
        internal static string UserPasswordPlaceholder => throw StringDecoder.Hidden(nameof(UserPasswordPlaceholder));
    }

    /// <summary>
    /// Same pattern as Texts: each read throws, naming the property it came from.
    /// </summary>
    internal static class ResourcesPath
    {
        internal static string AttachRID => throw StringDecoder.Hidden(nameof(AttachRID));
        internal static string Authenticate => throw StringDecoder.Hidden(nameof(Authenticate));
        internal static string KillSessionResouce => throw StringDecoder.Hidden(nameof(KillSessionResouce));
        internal static string UserTGTResource => throw StringDecoder.Hidden(nameof(UserTGTResource));
    }

    /// <summary>
    /// Request parameter names follow the same rule; no value is ever returned.
    /// </summary>
    internal static class ParameterNames
    {
        internal static string Password => throw StringDecoder.Hidden(nameof(Password));
        internal static string ServerIV => throw StringDecoder.Hidden(nameof(ServerIV));
    }

    /// <summary>
    /// A single property; reading it throws like every other getter in this file.
    /// </summary>
    internal static class ResponseParameterNames
    {
        internal static string RetrieveTokenResource => throw StringDecoder.Hidden(nameof(RetrieveTokenResource));
    }
}
