/*
 * Read-only lookup window that shows rows in a grid with two columns, ViewValue and ResultValue,
 * and can save the grid's data to a file. The context constructor builds the presenter through the
 * virtual CreatePresenter, attaches it, and turns off adding, editing and deleting. The
 * four-argument constructor chains to it, then stores the SQL text, the ConfigDB flag and the
 * title. The save button's visibility comes from ShowSaveButton, but only when the window is
 * shown. Clicking it asks for a path and hands that path and the grid's data source to the
 * presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking.VisualEffects;
using Optima.Common.View.WinForms.Controls.GridViews;
using DevExpress.XtraBars;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Lookups;

namespace Optima.Common.View.WinForms.Lookups
{
	/// <summary>
	/// Podgl¹d wyszukanych danych
	/// </summary>
	[View(ViewId.LookupKolejkaSQLView)]
	[Optima.Common.Procedure(ProcedureId.LookupTradeDocSearchResults)]
	public partial class LookupKolejkaSQLView : OpListForm, ILookupKolejkaSQLView
	{

		private LookupKolejkaSQLPresenter presenter;
		private string sql;
        private bool configDB;

		private bool showSaveButton;

		/// <summary>
		/// Name suggested in the save dialog; callers can replace it through FileName before the
		/// button is clicked.
		/// </summary>
		private string fileName = "NumeryNipBezKoduKraju";

		/// <summary>
		/// This constructor creates no presenter, so ResultValue and ViewValue can only be used on
		/// instances built with a ViewContext.
		/// </summary>
		public LookupKolejkaSQLView()
		{
			InitializeComponent();
		}

		public LookupKolejkaSQLView(ViewContext context)
			: base(context)
		{
			InitializeComponent();

			this.CanAcceptManyItems = false;

			// CreatePresenter is virtual and called from the constructor, so a subclass override
			// runs before that subclass's own constructor body.
			this.presenter = CreatePresenter();
			this.AttachPresenter(presenter);

			this.DeletingDisabled = true;
			this.EditingDisabled = true;
			this.AddingDisabled = true;
			this.AddingSerialDisabled = true;
		}

		#region Accessors

		protected LookupKolejkaSQLPresenter Presenter
		{
			get { return this.presenter; }
		}

		#endregion

		#region CreatePresenter
		/// <summary>
		/// Tworzy Presenter dla tego okna.
		/// </summary>
		/// <returns>Instancja nowego Presenter-a.</returns>
		protected virtual LookupKolejkaSQLPresenter CreatePresenter()
		{
			return new LookupKolejkaSQLPresenter(this);
		}
		#endregion

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Visibility is copied only here, so ShowSaveButton must be set before the form is
			// shown.
			this.uxSaveToFileButton.Visible = this.showSaveButton;
		}

		/// <summary>
		/// Sql, ConfigDB and the title are assigned after the chained constructor has already
		/// created and attached the presenter.
		/// </summary>
		public LookupKolejkaSQLView(ViewContext context, string sql, bool configDB, string title)
			: this(context)
		{
			this.Sql = sql;
			this.ConfigDB = configDB;
			this.Text = title;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Sql
		{
			get { return sql; }
			set { sql = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ConfigDB
        {
            get { return configDB; }
            set { configDB = value; }
        }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ResultValue
		{
			get { return this.presenter.ResultValue; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ViewValue
		{
			get { return this.presenter.ViewValue; }
		}

		private void uxSaveToFileButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveDlg = new SaveFileDialog())
			{
				// With AddExtension and DefaultExt set, a name typed without an extension gets
				// ".txt" appended.
				saveDlg.AddExtension = true;
				saveDlg.DefaultExt = "txt";
				saveDlg.Filter = Properties.Resources.Plik_tekstowy + @"(*.txt)|*.*";

				saveDlg.FileName = fileName;

				if (saveDlg.ShowDialog() == DialogResult.OK)
				{
					// Runs only when the dialog returns OK, and passes the grid's current
					// DataSource as it stands.
					presenter.SaveToFile((saveDlg.FileName), this.uxList.DataSource);
				}
			}
		}

		public bool ShowSaveButton
		{
			get { return this.showSaveButton; }
			set { this.showSaveButton = value; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
	}
}
