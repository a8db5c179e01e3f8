/*
 * Shows a fixed-size dialog with a read-only message next to the system Information icon. The
 * show-item button closes it with DialogResult.Yes, and the accept button closes it with No and
 * also answers Enter and Escape. The FAQ button opens help for this message's id.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.ERP;

namespace Optima.Common.View.WinForms
{
	[ViewAttribute(ViewId.FilterConditionMessageView)]
	public partial class FilterConditionMessageView : OpForm
	{
		public FilterConditionMessageView()
			: base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets the icon and turns off settings persistence; the
		/// parameterless one just builds the controls.
		/// </summary>
		public FilterConditionMessageView(ViewContext context)
			: base(context)
		{
			this.InitializeComponent();
			this.InitializeView();

			this.AutoPersistSettings = false;
			this.AutoPersistSettingsForChildren = false;
		}

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			// The title from resources is used as a format string, with the ERP name as {0}, the
			// assembly file version as {1} and the numeric message id as {2}.
			this.Text = string.Format(this.Text, Optima.ERP.ErpResources.ErpName, Optima.Common.VersionFactory.GetAssemblyFileVersion(), (int)OptimaMessageId.FilterConditionMessageView);
			base.OnLoad(e);
		}

		#endregion Overrides

		#region Implementation

		private void InitializeView()
		{
			this.uxIcon.ImageBase = global::System.Drawing.SystemIcons.Information.ToBitmap();
		}

		#endregion Implementation

		#region Event handling

		private void uxFaqButton_Click(object sender, EventArgs e)
		{
			OptimaContext.Instance.HelpRunner.Run(OptimaMessageId.FilterConditionMessageView);
		}

		#endregion Event handling
	}
}
