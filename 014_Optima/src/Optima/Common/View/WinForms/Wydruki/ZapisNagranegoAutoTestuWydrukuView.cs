// ZapisNagranegoAutoTestuWydrukuView: the form registered for ViewId.ZapisNagranegoAutoTestuWydrukuView,
// missing from the first commit. Written from IZapisNagranegoAutoTestuWydrukuView (013) and its presenter
// ZapisNagranegoAutoTestuWydrukuPresenter, which proposes the name and file name on load and saves the
// recorded test (Zapisz) or runs it (Uruchom). The file is written in the folder the operator picks.
using System;
using Optima.Common.Messages;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms.Wydruki
{
	[View(ViewId.ZapisNagranegoAutoTestuWydrukuView)]
	public class ZapisNagranegoAutoTestuWydrukuView : OpForm, IZapisNagranegoAutoTestuWydrukuView
	{
		private ZapisNagranegoAutoTestuWydrukuPresenter presenter;
		private TextEdit uxNazwa;
		private TextEdit uxNazwaPliku;
		private TextEdit uxKatalog;
		private SimpleButton uxZapisz;
		private SimpleButton uxUruchom;
		private SimpleButton uxAnuluj;

		public ZapisNagranegoAutoTestuWydrukuView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor creates the presenter, which every event handler below calls.
		/// </summary>
		public ZapisNagranegoAutoTestuWydrukuView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			presenter = new ZapisNagranegoAutoTestuWydrukuPresenter(this);
		}

		public string Nazwa
		{
			get { return uxNazwa.Text; }
			set { uxNazwa.Text = value; }
		}

		public string NazwaPliku
		{
			get { return uxNazwaPliku.Text; }
			set { uxNazwaPliku.Text = value; }
		}

		/// <summary>
		/// Joins the folder box and the file name. For example, folder C:\Testy and name a.xml give
		/// C:\Testy\a.xml. A rooted NazwaPliku is returned as it is.
		/// </summary>
		public string Plik
		{
			get { return Path.Combine(uxKatalog.Text, NazwaPliku); }
		}

		public XmlDocument NagranyAutoTest { get; set; }

		/// <summary>
		/// Only a Yes answer returns true. Any other answer counts as "do not overwrite".
		/// </summary>
		public bool ZapytajCzyNadpisacPlik()
		{
			return ViewManager.ShowMessage(MessageType.Question, string.Format("Plik {0} już istnieje. Czy nadpisać?", Plik)) == DialogResult.Yes;
		}

		/// <summary>
		/// The file name is recomputed each time focus leaves the name box, so a file name typed by
		/// hand is replaced then.
		/// </summary>
		private void uxNazwa_Leave(object sender, EventArgs e)
		{
			NazwaPliku = presenter.ObliczNazwePliku();
		}

		private void uxZapisz_Click(object sender, EventArgs e)
		{
			if (presenter.Zapisz())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// The test runs only after Zapisz reports success. A failed or declined save neither runs
		/// it nor closes the form.
		/// </summary>
		private void uxUruchom_Click(object sender, EventArgs e)
		{
			if (presenter.Zapisz())
			{
				presenter.Uruchom();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// The folder box starts at the process's current directory. The Top-docked boxes are added
		/// in reverse, so uxNazwa ends up topmost. Escape acts as uxAnuluj.
		/// </summary>
		private void InitializeComponent()
		{
			this.uxNazwa = new TextEdit();
			this.uxNazwaPliku = new TextEdit();
			this.uxKatalog = new TextEdit();
			this.uxZapisz = new SimpleButton();
			this.uxUruchom = new SimpleButton();
			this.uxAnuluj = new SimpleButton();
			this.SuspendLayout();
			this.uxNazwa.Name = "uxNazwa";
			this.uxNazwa.Dock = DockStyle.Top;
			this.uxNazwa.Leave += new EventHandler(this.uxNazwa_Leave);
			this.uxNazwaPliku.Name = "uxNazwaPliku";
			this.uxNazwaPliku.Dock = DockStyle.Top;
			this.uxKatalog.Name = "uxKatalog";
			this.uxKatalog.Dock = DockStyle.Top;
			this.uxKatalog.Text = Environment.CurrentDirectory;
			this.uxZapisz.Name = "uxZapisz";
			this.uxZapisz.Text = "Zapisz";
			this.uxZapisz.Dock = DockStyle.Bottom;
			this.uxZapisz.Click += new EventHandler(this.uxZapisz_Click);
			this.uxUruchom.Name = "uxUruchom";
			this.uxUruchom.Text = "Zapisz i uruchom";
			this.uxUruchom.Dock = DockStyle.Bottom;
			this.uxUruchom.Click += new EventHandler(this.uxUruchom_Click);
			this.uxAnuluj.Name = "uxAnuluj";
			this.uxAnuluj.Text = "Anuluj";
			this.uxAnuluj.Dock = DockStyle.Bottom;
			this.uxAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.uxKatalog);
			this.Controls.Add(this.uxNazwaPliku);
			this.Controls.Add(this.uxNazwa);
			this.Controls.Add(this.uxZapisz);
			this.Controls.Add(this.uxUruchom);
			this.Controls.Add(this.uxAnuluj);
			this.CancelButton = this.uxAnuluj;
			this.Name = "ZapisNagranegoAutoTestuWydrukuView";
			this.ResumeLayout(false);
		}
	}
}
