using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Optima.Common.Logic.ViewAggregate;
using Optima.Common.View;
using Optima.Common.View.Analizy;
using Optima.Common.View.Analizy.ViewModels;
using Optima.Common.View.Analizy.WizardCommon;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Utils;
using Optima.Common.View.WinForms.DevExpressExtensions;
using System;
using System.Windows.Forms;
using Optima.Common.View.Analizy.Wizard.WizardCommon;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Analizy.Config;
using Optima.Common.View.UserInterfaceCommon;
using Optima.Common.View.WinForms.ViewModels;
using OP.Common.Logic.Report.Mdt;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Analizy.WidokiParametrow;
using Optima.Common.View.Analizy.ViewModels.ParametryParser;
using Optima.Common.View.Analizy.WizardCommon.Messages;
using Optima.Common.View.Analizy.ViewModels.Query;
using Common.View.WinForms.Analizy;
using Optima.Common.View.Analizy.ViewModels.WidokiParametrow;
using GenRap;
using Optima.Common.Logic;
using Optima.Common.View.WinForms;
using Optima.Common.Logic.WPFCommon;
using Optima.Common.Logic.Report.Mdt.ViewModel;
using Optima.Common.Logic.Analizy;
using System.Data.SqlClient;
using Optima.Common.SQL;
using Optima.Common.AnalizyBazaDanych;
using Optima.Common.AnalizyBazaDanych.DatabaseModel;
using Optima.Common.AnalizyBazaDanych.View.ViewModel;
using Optima.Common.View.WinForms.MultiRaporty;
using Optima.Common.View.WinForms.AnalizyBazaDanych.View;
using Optima.Common.View.WinForms.AnalizyBazaDanych;
using Optima.Common.AnalizyViewModel.Model;
using Optima.Common.Analizy;

namespace Optima.Common.View.WinForms.Analizy
{
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        #region IView Members

        /// <summary>
        /// Explicit implementation maps the presenter-facing IView.Load event onto the form's own
        /// Load event, so handlers attached through the interface run when the form loads and
        /// detach the same way.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        /// <summary>
        /// Read-only through the interface: the presenter can query visibility but must use the
        /// form's own methods to show or hide it.
        /// </summary>
        bool IView.Visible
        {
            get { return Visible; }
        }

        /// <summary>
        /// Closing through the interface runs the normal form close, so FormClosing and FormClosed
        /// handlers still fire.
        /// </summary>
        void IView.Close()
        {
            Close();
        }
        #endregion
    }
}
