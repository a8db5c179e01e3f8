using System;
using System.Configuration;

namespace RestApiClient
{
    /// <summary>
    /// Where the locally installed backup agent answers: the environment variable or appSettings key
    /// "CYMEVELLocalApiAddress" (a full API address); without either, the agent's default port on
    /// this machine.
    /// </summary>
    internal static class AgentSettings
    {
        public const string LocalApiAddressKey = "CYMEVELLocalApiAddress";

        public static string LocalApiAddress =>
            Environment.GetEnvironmentVariable(LocalApiAddressKey)
            ?? ConfigurationManager.AppSettings[LocalApiAddressKey]
            ?? Utils.ConstructApiAddress("localhost");
    }
}
