/*
 * Shows a dialog that enables or disables the SQL login CDNGosc on the firm's server and on the
 * application configuration's server. The constructor gathers those names without duplicates into
 * cel, and OnLoad writes them into the info label. The radio group's handler enables the accept
 * button only while a boolean is selected. Accepting tests every server, runs ALTER LOGIN on each,
 * records the operation twice and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.SQLWizards.Presenters;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Enums;

using Optima.Common.View.SQLWizards;
using System.Data.SqlClient;
using Optima.Common;

namespace Optima.Common.View.WinForms.SQLWizards
{
	[View((ViewId)1383)]
	[Procedure((ProcedureId)(30623))]
	public partial class ModyfikacjaLoginuCdnGoscView : OpRibbonForm, IModyfikacjaLoginuCdnGoscView
	{
		private readonly ModyfikacjaLoginuCdnGoscPresenter m_presenter;
        private readonly List<String> cel = new List<string>();

		#region Constructors

		public ModyfikacjaLoginuCdnGoscView()
		{
			m_presenter = null;

			InitializeComponent();
		}

		public ModyfikacjaLoginuCdnGoscView(ViewContext context)
			: base(context)
		{
			m_presenter = null;

            InitializeComponent();

			m_presenter = new ModyfikacjaLoginuCdnGoscPresenter(this);
            String skojarzenie = m_presenter.Context.LoginData.Login.Firm.Server;
            String konfiguracja = m_presenter.Context.LoginData.Login.Application.Configuration.Server;
            cel.Clear();
            // Equal names collapse into one entry, so one server is never altered twice.
            if (!cel.Contains(skojarzenie)) cel.Add(skojarzenie);
            if (!cel.Contains(konfiguracja)) cel.Add(konfiguracja);
		}

		#endregion

		#region Override Methods

		protected override void OnLoad(EventArgs e)
		{
			// The label's designer text serves as the format string and receives the
			// comma-separated servers as its first placeholder.
			uxInfoLabel.Text = string.Format(uxInfoLabel.Text, string.Join(", ", cel));
			base.OnLoad(e);
		}

		#endregion

		#region Private Event Handlers

		private void uxAcceptButton_Click(object sender, EventArgs e)
		{
			bool _tmpTestConnectionSuccessful = true;
			// All servers are tested before any change; after one failure, && skips testing the
			// rest.
			foreach (String srv in cel)
            {
				_tmpTestConnectionSuccessful = _tmpTestConnectionSuccessful && uxSqlSaConnection.TestConnection( srv, true);
			}
			// With no servers or a failed test nothing is altered, but the log entries below are
			// still written and the form closes.
			if (cel.Count > 0 && _tmpTestConnectionSuccessful)
            {
				foreach (String srv in cel)
                {
					try
					{
						String _tmpQuery = "ALTER LOGIN [CDNGosc] " + ((bool)uxRadioGroupOnOff.EditValue ? "ENABLE" : "DISABLE");
                        using (SqlConnection _tmpConnection = new SqlConnection())
                        {
                            _tmpConnection.ConnectionString = uxSqlSaConnection.CreateConnectionString(srv);
                            _tmpConnection.Open();
                            SqlCommand _tmpCommand = new SqlCommand(_tmpQuery, _tmpConnection);
                            _tmpCommand.ExecuteNonQuery();
                        }
                    }
					catch(Exception exp)
					{
						// A failure stops at that server with an ApplicationException carrying the
						// server name and the error. Servers already changed stay changed, and
						// nothing is logged.
						string _tmpExceptionMessage = ((bool)uxRadioGroupOnOff.EditValue ? string.Format(Properties.Resources.ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wlaczyc_loginu__CDNGosc, srv, exp.Message) : string.Format(Properties.Resources.ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wylaczyc_loginu__CDNGosc, srv, exp.Message));
						throw new ApplicationException(_tmpExceptionMessage);
					}
				}
			}
			String _tmpLogMessage = ((bool)uxRadioGroupOnOff.EditValue ? "Włączenie" : "Wyłączenie");
			_tmpLogMessage += " loginu CDNGosc";
			// The two calls differ only in their first argument.
			m_presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(true, OptimaOperationType.RUN, _tmpLogMessage, 4009, 0, "", false);
			m_presenter.Context.Data.SqlUtils.RejestrOperacjiDodaj(false, OptimaOperationType.RUN, _tmpLogMessage, 4009, 0, "", false);
			Close();
		}

		private void uxRadioGroupOnOff_SelectedIndexChanged(object sender, EventArgs e)
		{
			uxAcceptButton.Enabled = uxRadioGroupOnOff.EditValue is bool;
		}

		#endregion

		#region IModyfikacjaLoginuCdnGoscView Members

		/// <summary>
		/// These IView members forward to the form's own Load, Visible and Close.
		/// </summary>
		event EventHandler IView.Load
		{
			add { Load += value; }
			remove { Load -= value;  }
		}

		bool IView.Visible
		{
			get { return base.Visible; }
		}

		void IView.Close()
		{
			base.Close();
		}

		#endregion

	}
}
