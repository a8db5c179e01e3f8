/*
 * Supplies a display text for each EtapSchematuWindykacjiTyp value, read from CommonResources once
 * when the instance is built; None maps to an empty string.
 */
using Optima.Common.Enums;
using Optima.Common.ViewResources;
using System.Collections.Generic;

namespace Optima.Common.Enums
{
    public class EtapSchematuWindykacjiTypOpisy
    {
        #region Fields

        private readonly Dictionary<EtapSchematuWindykacjiTyp, string> stringDictionary_;

        #endregion


        public string Description(EtapSchematuWindykacjiTyp typ)
        {
            // A value missing from the dictionary, such as one cast from an unlisted integer,
            // throws KeyNotFoundException instead of returning a default.
            return this.stringDictionary_[typ];
        }

        #region Constructors

        public EtapSchematuWindykacjiTypOpisy()
        {
            // The 4 is only an initial capacity; the dictionary grows to hold the six entries
            // added below.
            this.stringDictionary_ = new Dictionary<EtapSchematuWindykacjiTyp, string>(4)
                              {
                                  {EtapSchematuWindykacjiTyp.None, string.Empty},
                                  {EtapSchematuWindykacjiTyp.EMail, CommonResources.EtapSchematuWindykacjiTypOpisy_opisy_e_mail},
                                  {EtapSchematuWindykacjiTyp.ZadanieLubKontaktCrm, CommonResources.EtapSchematuWindykacjiTypOpisy_opisy_zadanie_lub_kontakt_CRM },
                                  {EtapSchematuWindykacjiTyp.PonaglenieZaplaty, CommonResources.EtapSchematuWindykacjiTypOpisy_opisy_ponaglenie_zapłaty},
                                  {EtapSchematuWindykacjiTyp.BlokadaSprzedazy, CommonResources.EtapSchematuWindykacjiTypOpisy_opisy_blokada_sprzedaży},
                                  {EtapSchematuWindykacjiTyp.Sms, CommonResources.EtapSchematuWindykacjiTypOpisy_opisy_sms},
                              };
        }

        #endregion
    }
}
