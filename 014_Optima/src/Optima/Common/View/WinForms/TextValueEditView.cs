// TextValueEditView: the form registered for ViewId.TextValueEditView, missing from the first commit.
// Written from ITextValueEditView (013), its presenter TextValueEditPresenter and its one user,
// AttributeValueGridColumnHelper (a new value of a list attribute: it sets Tag, reads Value on Saved).
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms
{
	[View(ViewId.TextValueEditView)]
	public class TextValueEditView : OpEditForm, ITextValueEditView
	{
		private TextValueEditPresenter presenter;
		private TextEdit uxValue;

		public TextValueEditView()
		{
			InitializeComponent();
		}

		public TextValueEditView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			presenter = new TextValueEditPresenter(this);
		}

		public string Value
		{
			get { return uxValue.Text; }
			set { uxValue.Text = value; }
		}

		/// <summary>
		/// 0 leaves the length unlimited.
		/// </summary>
		public int MaxLength
		{
			get { return uxValue.Properties.MaxLength; }
			set { uxValue.Properties.MaxLength = value; }
		}

		private void InitializeComponent()
		{
			this.uxValue = new TextEdit();
			this.SuspendLayout();
			this.uxValue.Name = "uxValue";
			this.uxValue.Dock = DockStyle.Top;
			this.Controls.Add(this.uxValue);
			this.Name = "TextValueEditView";
			this.ResumeLayout(false);
		}

		event EventHandler IEditView.Shown
		{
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
