using System;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    /// <summary>
    /// Klasa do przekazywania komunikatów błędów związanych z wydrukami.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    public class NamedPipeBlad
    {
        /// <summary>komunikat błędu</summary>
        public string Blad;
    }
}
