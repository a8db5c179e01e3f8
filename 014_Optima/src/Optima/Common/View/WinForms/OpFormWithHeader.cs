// OpFormWithHeader: an OpForm with a header line above its content (login, key and password
// dialogs). It was missing from the first commit; written from its callers, which set HeaderText.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms {
	public class OpFormWithHeader : OpForm {
		private Label uxHeaderLabel;

		public OpFormWithHeader() {
			InitializeComponent();
		}

		public OpFormWithHeader(ViewContext context)
			: base(context) {
			InitializeComponent();
		}

		/// <summary>The text shown in the header.</summary>
		[DefaultValue("")]
		public string HeaderText {
			get { return this.uxHeaderLabel.Text; }
			set { this.uxHeaderLabel.Text = value; }
		}

		private void InitializeComponent() {
			this.uxHeaderLabel = new Label();
			this.SuspendLayout();
			this.uxHeaderLabel.Name = "uxHeaderLabel";
			this.uxHeaderLabel.Dock = DockStyle.Top;
			this.uxHeaderLabel.Height = 32;
			this.uxHeaderLabel.Padding = new Padding(8, 0, 8, 0);
			this.uxHeaderLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.uxHeaderLabel.Font = new Font(this.Font, FontStyle.Bold);
			this.Controls.Add(this.uxHeaderLabel);
			this.Name = "OpFormWithHeader";
			this.ResumeLayout(false);
		}
	}
}
