using System;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    /// <summary>
    /// Klasa sygnalizująca akceptację wykonawcy podczas uruchomienia aplikacji jako administrator.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    public class NamedPipeLoginOk
    {
    }
}
