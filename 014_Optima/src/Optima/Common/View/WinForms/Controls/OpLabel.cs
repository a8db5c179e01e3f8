/*
 * A DevExpress LabelControl that takes its default margin from OptimaLayout, paints through its
 * own view-info object and exposes a DesignTimeOpLabel for customization.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Customization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using OpLabelDesign;

using ICustomizable = Customization.ICustomizable;
using OpLabelControlViewInfo = Priteno.Common.View.WinForms.Controls.Infrastructure.OpLabelControlViewInfo;
namespace Optima.Common.View.WinForms.Controls {
	[ToolboxItem(true)]
	public class OpLabel : LabelControl, ICustomizable {
		public OpLabel() {
			SetStyle(ControlStyles.CacheText, true);
		}

		protected override Padding DefaultMargin => OptimaLayout.DefaultEditorMargin;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CustomizationInstance {
			// Returns a new DesignTimeOpLabel on every read, so callers never share one object.
			get {
				return new DesignTimeOpLabel();
			}
		}

		/// <summary>
		/// DevExpress calls this to get the object that lays out and paints the label.
		/// </summary>
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new OpLabelControlViewInfo(this);
		}
	}
}
