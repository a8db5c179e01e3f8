using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls
{
	public partial class OpCurrencyEdit
	{
		private System.ComponentModel.IContainer components = null;
		private OpSpinRepositoryItem fProperties;
		private OpSpinRepositoryItem Properties;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager( typeof( OpCurrencyEdit ) );
			this.fProperties = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
			this.Properties = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
			( (System.ComponentModel.ISupportInitialize)( this.fProperties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.Properties ) ).BeginInit();
			this.SuspendLayout();
			this.fProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fProperties.Buttons")))) } );
			this.fProperties.EditFormat.FormatString = "n2";
			this.fProperties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.fProperties.Mask.EditMask = resources.GetString("OpCurrencyEdit.Properties.Mask.EditMask");
			this.fProperties.MaxLength = 14;
			this.fProperties.MaxValue = new decimal( new int[] {
            276447231,
            23283,
            0,
            131072} );
			this.fProperties.MinValue = new decimal( new int[] {
            276447231,
            23283,
            0,
            -2147352576} );
			this.fProperties.Name = "fProperties";
			this.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.Properties.Name = "Properties";
			( (System.ComponentModel.ISupportInitialize)( this.fProperties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.Properties ) ).EndInit();
			base.Properties.Assign( this.fProperties );
			this.ResumeLayout( false );
		}
	}
}
