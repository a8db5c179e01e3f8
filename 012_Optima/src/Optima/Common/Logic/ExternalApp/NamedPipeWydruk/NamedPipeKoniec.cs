using System;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    /// <summary>
    /// Klasa sygnalizująca wyjście z aplikacji.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    public class NamedPipeKoniec
    {
    }
}
