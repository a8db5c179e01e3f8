using System;
using log4net;

namespace Optima.Common.Logic.AiAgent;

public static class ClientProfileAgentSwitch
{
    public const string ConfigName = "ClientProfileAgentOn";

    public const string ReleaseConfigName = "AIAgentClientProfile202701On";

    /// <summary>
    /// Both switches have to be on for Read to return On.
    /// </summary>
    public static readonly string[] ConfigNamesToEnable = new[] { ReleaseConfigName, ConfigName };

    private static readonly ILog _log = LogManager.GetLogger(typeof(ClientProfileAgentSwitch));

    // Poza opoznieniem opcji XML dochodzi ryzyko braku klucza w dostarczonym optima.xml — klucz nie wejdzie do konfig.text
    // i zapytanie zawsze throwuje; memoizujemy w procesie, zeby nie loggowac w kazdym wywolaniu Read (np. Pulpit).
    private static volatile bool _keyUnavailable;

    /// <summary>
    /// Returns NotDeployed on any read failure. Only E_INVALIDARG, a missing key, is remembered for
    /// the whole process; other failures are tried again on the next call.
    /// </summary>
    public static AiAgentSwitchState Read(OptimaContext context)
    {
        if (_keyUnavailable)
        {
            return AiAgentSwitchState.NotDeployed;
        }

        try
        {
            // Short-circuits, so ConfigName is not read while the release switch is off.
            return context.ConfigAccess.GetBoolValue(ReleaseConfigName) && context.ConfigAccess.GetBoolValue(ConfigName)
                ? AiAgentSwitchState.On : AiAgentSwitchState.Off;
        }
        catch (Exception ex) when (ex.HResult != -2147024809) // E_INVALIDARG = brak powiazanego klucza konfiguracji (schemat)
        {
            _log.Warn("Agent Profilu Klienta: nie udalo sie odczytac parametrow konfiguracji '" + ReleaseConfigName + "' / '" + ConfigName + "'"
                + " - agent traktowany jako wylaczony.", ex);
            return AiAgentSwitchState.NotDeployed;
        }
        catch (Exception ex)
        {
            // Set before logging so the warning about the missing key is written once per process.
            _keyUnavailable = true;
            _log.Warn("Agent Profilu Klienta: parametr konfiguracji '" + ReleaseConfigName + "' albo '" + ConfigName + "' jest niedostepny"
                + " w tej wersji konfiguracji (brak wpisu w optima.xml) — agent pozostaje wylaczony.", ex);
            return AiAgentSwitchState.NotDeployed;
        }
    }

    public static bool IsOn(OptimaContext context)
    {
        return Read(context) == AiAgentSwitchState.On;
    }
}
