/*
 * Maps the IView members onto the form's own Load event, Visible property and Close method. Code
 * that holds the wizard only as an IView can then watch it load, read whether it is shown and
 * close it.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Optima.Common.View;
using Optima.Common.View.Analizy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.Logic;
using Optima.Common.View.WinForms;
using Optima.Common.Logic.Analizy;
using System.Data.SqlClient;

namespace Optima.Common.View.WinForms.Analizy
{
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        #region IView Members

        event EventHandler IView.Load
        {
            // Handlers go straight onto the form's Load event, so removing one needs the same
            // delegate that was added.
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }
        #endregion
    }
}
