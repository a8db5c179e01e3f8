// WyborHaslaPdfView: the form registered for ViewId.WyborHaslaPdfView, missing from the first commit
// (no interface or presenter of it exists either). Written from its name (choosing the password of a
// PDF printout, Wydruk.PdfPassword in 012): the operator types the password twice; OK only when they match.
using System;
using Optima.Common.Messages;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Wydruki
{
	[View(ViewId.WyborHaslaPdfView)]
	public class WyborHaslaPdfView : OpForm
	{
		private TextEdit uxHaslo;
		private TextEdit uxPowtorzHaslo;
		private SimpleButton uxOk;
		private SimpleButton uxAnuluj;

		public WyborHaslaPdfView()
		{
			InitializeComponent();
		}

		public WyborHaslaPdfView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The chosen password; empty when none was typed.
		/// </summary>
		public string Haslo
		{
			get { return uxHaslo.Text; }
		}

		private void uxOk_Click(object sender, EventArgs e)
		{
			if (uxHaslo.Text != uxPowtorzHaslo.Text)
			{
				ViewManager.ShowMessage(MessageType.Warning, "Podane hasła różnią się.");
				uxPowtorzHaslo.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.uxHaslo = new TextEdit();
			this.uxPowtorzHaslo = new TextEdit();
			this.uxOk = new SimpleButton();
			this.uxAnuluj = new SimpleButton();
			this.SuspendLayout();
			this.uxHaslo.Name = "uxHaslo";
			this.uxHaslo.Dock = DockStyle.Top;
			this.uxHaslo.Properties.UseSystemPasswordChar = true;
			this.uxPowtorzHaslo.Name = "uxPowtorzHaslo";
			this.uxPowtorzHaslo.Dock = DockStyle.Top;
			this.uxPowtorzHaslo.Properties.UseSystemPasswordChar = true;
			this.uxOk.Name = "uxOk";
			this.uxOk.Text = "OK";
			this.uxOk.Dock = DockStyle.Bottom;
			this.uxOk.Click += new EventHandler(this.uxOk_Click);
			this.uxAnuluj.Name = "uxAnuluj";
			this.uxAnuluj.Text = "Anuluj";
			this.uxAnuluj.Dock = DockStyle.Bottom;
			this.uxAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.uxPowtorzHaslo);
			this.Controls.Add(this.uxHaslo);
			this.Controls.Add(this.uxOk);
			this.Controls.Add(this.uxAnuluj);
			this.AcceptButton = this.uxOk;
			this.CancelButton = this.uxAnuluj;
			this.Name = "WyborHaslaPdfView";
			this.ResumeLayout(false);
		}
	}
}
