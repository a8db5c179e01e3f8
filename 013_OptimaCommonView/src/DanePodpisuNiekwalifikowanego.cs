// Declared nowhere in the first commit: written from its users (IUnsignedInfoShower, 014's OpUnsignedInfoForm, which
// shows these fields and writes them back onto the same object).
using System;
using CDNDeklaracje;

namespace Optima.Common.View
{
    /// <summary>
    /// The signer's data for a declaration signed without a qualified certificate.
    /// </summary>
    public class DanePodpisuNiekwalifikowanego
    {
        public string IdentyfikatorPodatkowy { get; set; }

        public TypIdentyfaktoraPodatkowego TypIdentyfikatora { get; set; }

        public string Imie { get; set; }

        public string Nazwisko { get; set; }

        public DateTime DataUr { get; set; }

        public decimal Kwota { get; set; }

        /// <summary>The declaration's kind, when known.</summary>
        public TypDeklarEnum? TypDeklaracji { get; set; }
    }
}
