using System;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    /// <summary>
    /// Klasa do przekazywania parametrów drukowania.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    public class NamedPipeWydruk
    {
        /// <summary>dokument typ</summary>
        public int DokumentTyp;

        /// <summary>dokument id</summary>
        public int DokumentId;

        /// <summary>czy wydruk program standardowy</summary>
        public int WydrukStandardowy;

        /// <summary>wydruk id</summary>
        public int WydrukId;
    }
}
