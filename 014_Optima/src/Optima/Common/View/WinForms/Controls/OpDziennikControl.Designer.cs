using System.Collections.Generic;
using System.ComponentModel;




using System.Windows.Forms;
using Optima.Common.View.WinForms.Design.Designers;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Controls
{
	#region OpDziennikControl desinger

	public partial class OpDziennikControl
	{
		/// <summary> 
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Zmienne

		private OpDropDown uxDziennikDropDown;
		private OpLabel uxDziennikLabel;

		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager( typeof( OpDziennikControl ) );
			this.uxDziennikDropDown = new OpDropDown();
			this.uxDziennikLabel = new OpLabel();
			( (System.ComponentModel.ISupportInitialize)( this.uxStatusMessageProvider ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxDziennikDropDown.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this ) ).BeginInit();
			this.SuspendLayout();
			// 
			// uxDziennikDropDown
			// 
			resources.ApplyResources( this.uxDziennikDropDown, "uxDziennikDropDown" );
			this.uxDziennikDropDown.Name = "uxDziennikDropDown";
			this.uxDziennikDropDown.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDziennikDropDown.Properties.Buttons")))) } );
			this.uxDziennikDropDown.Properties.Sorted = true;
			// 
			// uxDziennikLabel
			// 
			resources.ApplyResources( this.uxDziennikLabel, "uxDziennikLabel" );
			this.uxDziennikLabel.Name = "uxDziennikLabel";
			// 
			// OpDziennikControl
			// 
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.uxDziennikLabel );
			this.Controls.Add( this.uxDziennikDropDown );
			this.Name = "OpDziennikControl";
			( (System.ComponentModel.ISupportInitialize)( this.uxStatusMessageProvider ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxDziennikDropDown.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}

	#endregion

	#region OpDziennikControlDesigner
	public class OpDziennikControlDesigner : OpBaseUserControlDesigner
	{
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

			_control = component as OpDziennikControl;

			EnableDesignMode( _control.DziennikLabel, "DziennikLabel" );
			EnableDesignMode( _control.DziennikDropDown, "DziennikDropDown" );
		}
		private OpDziennikControl _control;
	}
	#endregion
}
