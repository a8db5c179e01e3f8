/*
 * Config edit control built around a designer-made group grid; on load it hides the NazwaPEF
 * column, unless a subclass overrides SetupColumns.
 */
using System;

namespace Optima.Common.View.WinForms
{
	public partial class OpConfigGrupyBase : OpConfigEditControl
	{
		public OpConfigGrupyBase()
		{
			InitializeComponent();
		}

		public OpConfigGrupyBase(ViewContext context)
			: base(context)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			SetupColumns();
			base.OnLoad(e);
		}

		protected virtual void SetupColumns()
		{
			uxPEFJMGridColumn.Visible = false;
			// Also blocked from show/hide and the customization form, so users cannot bring the
			// column back.
			uxPEFJMGridColumn.OptionsColumn.AllowShowHide = false;
			uxPEFJMGridColumn.OptionsColumn.ShowInCustomizationForm = false;
		}
	}
}
