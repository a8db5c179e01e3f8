/*
 * Maps each podmiot type to the view id of its list screen and of its edit form. Lookups read
 * static dictionaries, except that the form lookup for employees and operators first checks the
 * licence.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic
{
    public class ViewIdForPodmiot
    {
        /// <summary>
        /// Pracownik and Operator share the PRE list, and PlatnikWYP reuses the contractor list. A
        /// type missing from either map makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<PodmiotType, ViewId> listViewForPodmiot = new Dictionary<PodmiotType, ViewId>
        {
            { PodmiotType.Kontrahent, ViewId.KntLista },
            { PodmiotType.BonusFirmowy, ViewId.BNaLista },
            { PodmiotType.Pracownik, ViewId.PRELista },
            { PodmiotType.Operator, ViewId.PRELista },
            { PodmiotType.UrzadSkarbowy, ViewId.UrzLista },
            { PodmiotType.Operator2, ViewId.OpeLista },
            { PodmiotType.PlatnikWYP, ViewId.KntLista }
        };

        /// <summary>
        /// Operator2 maps to ViewId.None, so it has a list view but no edit form.
        /// </summary>
        private static readonly Dictionary<PodmiotType, ViewId> formViewForPodmiot = new Dictionary<PodmiotType, ViewId>
        {
            { PodmiotType.Kontrahent, ViewId.KntEdycja },
            { PodmiotType.BonusFirmowy, ViewId.BNaEdycja },
            { PodmiotType.Pracownik, ViewId.PREEdycja },
            { PodmiotType.Operator, ViewId.PREEdycja },
            { PodmiotType.UrzadSkarbowy, ViewId.UrzEdycja },
            { PodmiotType.Operator2, ViewId.None },
            { PodmiotType.PlatnikWYP, ViewId.KntEdycja }
        };

        public static ViewId ListViewId(PodmiotType podmiotType)
        {
            return listViewForPodmiot[podmiotType];
        }

        public static ViewId FormViewId(PodmiotType podmiotType)
        {
            // Without the FenvoVex or FenvoVexPlus licence, employees and operators get the
            // simple edit screen. The licence is checked on every call.
            if ((podmiotType == PodmiotType.Operator || podmiotType == PodmiotType.Pracownik) && !new Licencja().FenvoVexOrFenvoVexPlus)
                return ViewId.PREProstyEdycja;
            else
                return formViewForPodmiot[podmiotType];
        }
    }
}
