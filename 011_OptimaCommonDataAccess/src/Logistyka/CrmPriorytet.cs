/*
 * Maps the four CRM priority values to display texts taken from SerwisResources.
 */
using Optima.Common.DataAccess.Logistyka.Resources;

namespace Optima.Common.DataAccess.Logistyka
{
    public class CrmPriorytet
    {
        /// <summary>
        /// The members are numbered 1 to 4 with no zero, so default(Priorytet) matches no member.
        /// </summary>
        public enum Priorytet
        {
            Najwyzszy = 1,
            Wysoki = 2,
            Niski = 3,
            Najnizszy = 4,
        }

        /// <summary>
        /// Any value outside 1 to 4, such as default or a cast 5, matches no case and returns an
        /// empty string.
        /// </summary>
        public static string PriorytetOpis(Priorytet priorytet)
        {
            string opis = string.Empty;
            switch (priorytet)
            {
                case Priorytet.Najwyzszy:
                    opis = SerwisResources.PriorytetNajwyzszy;
                    break;
                case Priorytet.Wysoki:
                    opis = SerwisResources.PriorytetWysoki;
                    break;
                case Priorytet.Niski:
                    opis = SerwisResources.PriorytetNiski;
                    break;
                case Priorytet.Najnizszy:
                    opis = SerwisResources.PriorytetNajnizszy;
                    break;
            }
            return opis;
        }
    }
}
