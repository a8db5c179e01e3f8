// OpImageFromGlobalResourcesEditor: the design-time editor of the controls' image-name properties
// ([Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]). It was missing from
// the first commit; it opens the existing picker OpImageRemoteResourceEditorUI over the images of
// the global ResourceManager.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Optima.Common.View.WinForms.Design.UI;

namespace Optima.Common.View.WinForms.Design.Editors {
	public class OpImageFromGlobalResourcesEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			var editorService = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (editorService == null)
				return value;
			using (var ui = new OpImageRemoteResourceEditorUI()) {
				ui.Start(value, ResourceManager.GetImages(), false);
				if (editorService.ShowDialog(ui) == DialogResult.OK)
					value = ui.Value;
				ui.End();
			}
			return value;
		}
	}
}
