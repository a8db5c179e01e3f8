/*
 * Maps a document type to its short label from resources, falling back to an empty string.
 */
using Optima.Common.Enums;
using Optima.Common.View.ViewResources;

namespace Optima.Common.View
{
    public class DokumentyOpis
    {
        public static string Skrot(OptimaType typDok)
        {
            switch (typDok)
            {
                case OptimaType.OrderMM:
                    return DokumentyResources.MM;
                case OptimaType.CRM:
                    return DokumentyResources.CRM;
                case OptimaType.Ankieta:
                    return DokumentyResources.ANK;
                case OptimaType.InvMov:
                    return DokumentyResources.ZD;
                // Types without a mapping get an empty string rather than an exception, so callers
                // must treat empty as "no label".
                default:
                    return string.Empty;

            }
        }
    }
}
