/*
 * Holds the connection settings for the AI hub: a base address read from application settings when
 * an instance is created, two addresses derived from it, a tenant value and two timeouts in
 * seconds.
 */
using System;
using System.Configuration;

namespace Optima.Common.Logic.AiAgent;

public sealed class AiHubOptions
{
    public string BaseUrl { get; set; } = AiHubBaseUrl("https://aihub.example/");
    /// <summary>
    /// This is computed on every read, so a later change to BaseUrl also changes it; a slash is
    /// added only when one is missing, so a base ending in "x" becomes "x/api/".
    /// </summary>
    public string AuthBaseUrl => (BaseUrl.EndsWith("/") ? BaseUrl : BaseUrl + "/") + "api/";
    public string EncryptorUrl => (BaseUrl.EndsWith("/") ? BaseUrl : BaseUrl + "/") + "?format=cspblob&scope=current";

    public string TenantSlug { get; set; } = "optima";

    public int HttpTimeoutSeconds { get; set; } = 180;

    public int AuthTimeoutSeconds { get; set; } = 30;

    private static string AiHubBaseUrl(string defaultValue)
    {
        // A missing or empty "AiHubUrl" setting falls back to the default passed in.
        string value = ConfigurationManager.AppSettings.Get("AiHubUrl");
        if (!String.IsNullOrEmpty(value))
        {
            return value;
        }

        return defaultValue;
    }
}
