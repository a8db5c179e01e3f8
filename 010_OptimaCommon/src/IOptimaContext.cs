using System;
using Optima.Common.Adobe;
using Optima.Common.Licensing;

namespace Optima.Common
{
    /// <summary>
    /// Kontekst działania aplikacji.
    /// </summary>
    /// <remarks>Contains things that were statics.</remarks>
    public interface IOptimaContext
    {
        /// <summary>
        /// Informacje o logowaniu.
        /// </summary>
        /// <remarks>Koniecznie nie-null w wyniku udanego logowania.</remarks>
        ILoginData LoginData { get; set; }

        /// <summary>
        /// Obowiązujące licencje oprogramowania.
        /// </summary>
        /// <remarks>Na ASP.NET nie używany.</remarks>
        LicenseManager LicenseManager { get; set; }

        ProcedureInfoManager ProcedureInfoManager { get; }

        /// <summary>
        /// Tryb pracy obejscia zabezpieczen logowania na domenowego operatora.
        /// </summary>
        bool SupervisorMode { get; }

        /// <summary>
        /// IOptimaAccess declares the same method. This one stays reachable where OptimaAccess is
        /// not set, which its remarks say happens on ASP.NET.
        /// </summary>
        int? GetLoggedOperatorId();

        Version Version { get; }

        /// <summary>
        /// Dostęp do różnego rodzaju funkcjonalności Optimy.
        /// </summary>
        /// <remarks>Nie ustawiany na ASP.NET.</remarks>
        IOptimaAccess OptimaAccess { get; set; }


        /// <summary>
        /// Get-only. Callers read the current access object and cannot replace it through this
        /// interface.
        /// </summary>
        ConfigAccess ConfigAccess { get; }

        IApplicationInfo ApplicationInfo { get; }

        /// <summary>
        /// Settable, so code that cached the previous invoker keeps using it after a replacement.
        /// </summary>
        IThreadInvoker MainThreadInvoker { get; set; }

        /// <summary>
        /// Nie ustawiany na ASP.NET.
        /// </summary>
        AdobePrinter AdobePrinter { get; }

        /// <summary>
        /// Wywoła zebrane TYLKO NA KONIEC.
        /// </summary>
        event EventHandler OptimaAccessChanged;
    }
}
