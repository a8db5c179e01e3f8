/*
 * Shows a fixed yes/no dialog. The constructor puts the two question lines into the read-only text
 * area with a blank line between them, and the layout makes the agree button return Yes and the
 * disagree button return No.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Dialogs
{
	public partial class AskPermissionDialogBase : OpForm
	{
		protected AskPermissionDialogBase()
		{
			// to jest konstruktor dla designera
			InitializeComponent();
		}

		public AskPermissionDialogBase(ViewContext context, string questionLine1, string questionLine2)
			: base(context)
		{
			InitializeComponent();
			this.uxQuestionTextArea.Text = questionLine1 + Environment.NewLine + Environment.NewLine + questionLine2;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
