/*
 * Holds a global switch for lower-case field names and defines a price spin editor.
 * UseLowerCaseFieldNames reads the database type from the shared Optima context. OpCenaEdit fixes
 * a price range and right alignment when loaded, and switches its display format and edit mask
 * between four and two decimal places.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Helpers;
using CDNHeal;

namespace Optima.Common.View.WinForms.Controls
{
    public static class ControlsConfig
    {
        public static bool UseLowerCaseFieldNames
        {
            get
            {
                // Design mode is checked first, so the designer never reaches OptimaContext;
                // outside it the result is true only for a PostgreSql database.
                return !DesignModeCheck.DesignMode && OptimaContext.Instance.OptimaAccess.DatabaseType == Optima.Common.Enums.DbServerType.PostgreSql;
            }
        }
    }

    public class OpCenaEdit : OpSpin
    {
        private const decimal MinCena = -9999999999.99m;
        private const decimal MaxCena = 9999999999.99m;

        private int fCenaZCzteremaMiejscami = 0;

        protected override void OnLoaded()
        {
            Properties.Appearance.Options.UseTextOptions = true;
            Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            Properties.DisplayFormat.FormatType = FormatType.Numeric;
            Properties.Mask.PlaceHolder = '0';
            Properties.MaxLength = 13;
            Properties.MinValue = MinCena;
            Properties.MaxValue = MaxCena;
            // Reapplies the current CenaZCzteremaMiejscami value so that the display format and
            // mask match it once the editor is loaded.
            SetDisplayAndMask(fCenaZCzteremaMiejscami);
            base.OnLoaded();
        }

        public int CenaZCzteremaMiejscami
        {
            get
            {
                return fCenaZCzteremaMiejscami;
            }
            set
            {
                fCenaZCzteremaMiejscami = value;
                SetDisplayAndMask(value);
            }
        }

        private void SetDisplayAndMask(int value)
        {
            // Example: when value.Condition() is true, positions is "4", giving display format
            // "n4" and edit mask "c4"; otherwise they are "n2" and "c2".
            var positions = (value.Condition() ? 4 : 2).ToString();
            Properties.DisplayFormat.FormatString = "n" + positions;
            this.Properties.Mask.EditMask = "c" + positions;
        }
    }
}
