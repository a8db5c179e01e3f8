using System;
using System.Collections.Generic;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    /// <summary>
    /// Klasa do przekazywania nazw plików z wygenerowanymi wydrukami.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    public class NamedPipeWydrukWynik
    {
        /// <summary>wydruki</summary>
        public List<string> Wydruki;
    }
}
