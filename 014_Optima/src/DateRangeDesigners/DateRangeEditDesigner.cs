/*
 * Design-time behaviour for an OpDateRangeEdit. Initialize keeps the edited control and exposes
 * its two date editors for designing. OnLoad sets up their default buttons and hooks them to the
 * host form's ribbon menu manager. SnapLines lets the designer align other controls to the inner
 * editors and labels.
 */
using DevExpress.Utils.Menu;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Design.Helpers;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace DateRangeDesigners
{
    [Localizable(false)]
    class DateRangeEditDesigner : OpBaseUserControlDesigner
    {
        private OpDateRangeEdit dateRangeEdit;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // A direct cast, so a component of any other type throws here.
            dateRangeEdit = (OpDateRangeEdit)component;

            drawAdornmentBorder = true;
            // The names passed here are the names under which the child editors become selectable
            // and editable at design time.
            this.EnableDesignMode(dateRangeEdit.FromDate, "FromDate");
            this.EnableDesignMode(dateRangeEdit.ToDate, "ToDate");
        }

        protected override void OnLoad(object sender, System.EventArgs e)
        {
            base.OnLoad(sender, e);

            // Each date editor and the Vista time properties behind it get buttons separately.
            CreateDefaultButtons(dateRangeEdit.FromDate);
            CreateDefaultButtons(dateRangeEdit.FromDate.Properties.VistaTimeProperties);

            CreateDefaultButtons(dateRangeEdit.ToDate);
            CreateDefaultButtons(dateRangeEdit.ToDate.Properties.VistaTimeProperties);

            // The result is null when the control has no form yet or the form is not an
            // IRibbonView, and then the menu managers are left unset.
            var parentForm = dateRangeEdit.FindForm() as IRibbonView;
            if (parentForm != null)
            {
                // The ribbon must also implement IDXMenuManager, or this cast throws.
                dateRangeEdit.ToDate.MenuManager = (IDXMenuManager)parentForm.Ribbon;
                dateRangeEdit.FromDate.MenuManager = (IDXMenuManager)parentForm.Ribbon;
            }
        }

        public override IList SnapLines
        {
            get
            {
                IList snapLines = base.SnapLines;
                // Snaplines are added for both editors and both labels, so outside controls can
                // line up with any of the four inner parts.
                SnaplineHelper.AddSnaplinesForChildControl(snapLines, dateRangeEdit, dateRangeEdit.FromDate);
                SnaplineHelper.AddSnaplinesForChildControl(snapLines, dateRangeEdit, dateRangeEdit.ToDate);
                SnaplineHelper.AddSnaplinesForChildControl(snapLines, dateRangeEdit, dateRangeEdit.fromLabel);
                SnaplineHelper.AddSnaplinesForChildControl(snapLines, dateRangeEdit, dateRangeEdit.toLabel);

                return snapLines;
            }
        }
    }
}
