/*
 * Shows one database entry from a DataRow in a form whose fields are all read-only. OnLoad copies
 * the name, description and inactive flag from the row. It then parses the Baz_Dostep connection
 * string to fill the server, catalog and integrated-login fields. The explicit interface members
 * forward IView and IEditView calls to the form's own events, visibility and Close.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using Optima.Common.View.WinForms.Log;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Presenters;
using log4net;
using DevExpress.XtraEditors;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;

namespace Optima.Common.View.WinForms
{
	[Procedure(ProcedureId.BazEdycja)]
	[View(ViewId.BazEdycjaView)]
	public partial class BazEdycjaView : OpEditForm, IBazEdycjaView
	{
        private BazEdycjaPresenter presenter;

		public BazEdycjaView() 
		{
			InitializeComponent();
		}

		public BazEdycjaView(ViewContext context) 
			: base(context)
		{
			InitializeComponent();
            // The parameterless constructor leaves presenter null. Only this constructor creates
            // one.
            presenter = new BazEdycjaPresenter(this);
		}

		#region Base overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

		    // Item must be a DataRow with the Baz_* columns, otherwise the cast or the column
		    // lookups throw.
		    DataRow dr = (DataRow)Item;

		    uxBaz_Nazwa.EditValue = dr["Baz_Nazwa"];
		    uxBaz_Opis.EditValue = dr["Baz_Opis"];
			// Convert.ToBoolean throws InvalidCastException when the column holds DBNull.
			uxBaz_Nieaktywna.Checked = Convert.ToBoolean(dr["Baz_Nieaktywna"]);

			// The `as string` cast yields null for DBNull or for any non-string value.
			CalrebexConnectionString cs = new CalrebexConnectionString(dr["Baz_Dostep"] as string);
			var connectionString = cs.DbConnectionStringBuilder;
			uxLoginZintegrowany.Checked = connectionString.IntegratedSecurity;
			uxSNazwaBazy.EditValue = connectionString.InitialCatalog;
			uxSNazwaSerwera.EditValue = connectionString.DataSource;
		}

		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		event EventHandler IEditView.Shown
		{
			// Handlers added through the interface are attached straight to the form's Shown
			// event.
			add { Shown += value; }
			remove { Shown -= value; }
		}

		event EventHandler IView.Load
		{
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
	}
}
