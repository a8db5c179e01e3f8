/*
 * Extends the DevExpress grid localizer so that, for Polish, the "older" date-filter caption gains
 * extra text.
 */
using System;
using DevExpress.XtraGrid.Localization;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Localizers
{
    public class OpGridLocalizer : GridResLocalizer
    {
        [Localizable(false)]
        public override string GetLocalizedString(GridStringId id)
        {
            string result = base.GetLocalizedString(id);

            // All other cultures and IDs pass through unchanged, and Replace does nothing if the
            // base text lacks that fragment.
            if (Language == "pl-PL")
            {
                if (id == GridStringId.FilterOlder)
                {
                    result = result.Replace("Starsze;", "Starsze niż ubiegły miesiąc;");
                }
            }
            return result;
        }
    }
}
