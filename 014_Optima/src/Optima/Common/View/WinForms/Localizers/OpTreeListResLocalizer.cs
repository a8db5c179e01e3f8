/*
 * Extends the DevExpress tree list localizer: for pl-PL it replaces the clear-all-sorting caption
 * with fixed text. Every other string and culture comes from the base localizer unchanged.
 */
using DevExpress.XtraTreeList.Localization;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Localizers
{
    public class OpTreeListResLocalizer : TreeListResLocalizer
    {
        [Localizable(false)]
        public override string GetLocalizedString(TreeListStringId id)
        {
            string result = base.GetLocalizedString(id);
            if (Language == "pl-PL")
            {
                if (id == TreeListStringId.ClearAllSorting)
                    result = "Usuń wszystkie sortowania";
            }

            return result;
        }
    }
}
