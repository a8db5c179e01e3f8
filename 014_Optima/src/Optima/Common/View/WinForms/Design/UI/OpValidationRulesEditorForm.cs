using System.Collections;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Optima.Common.View.WinForms.Design.UI
{
	/// <summary>
	/// Design-time editor of a validation provider's rules (declared nowhere in the sources; written from its caller,
	/// ValidationRulesDesigner's "customize validation rules" verb): lists the controls the provider can extend (the
	/// selected ones, or every control of the designed form) and shows the chosen control's rule in a property grid.
	/// </summary>
	public class OpValidationRulesEditorForm : XtraForm
	{
		private readonly IDesignerHost designerHost;
		private readonly DXValidationProvider validationProvider;
		private readonly ListBox uxControls = new ListBox { Dock = DockStyle.Left, Width = 200, DisplayMember = "Name" };
		private readonly PropertyGrid uxRule = new PropertyGrid { Dock = DockStyle.Fill };

		public OpValidationRulesEditorForm(IDesignerHost designerHost, DXValidationProvider validationProvider, ICollection selectedComponents)
		{
			this.designerHost = designerHost;
			this.validationProvider = validationProvider;
			Text = "Validation rules";
			Width = 600;
			Height = 400;
			Controls.Add(uxRule);
			Controls.Add(uxControls);
			IEnumerable components = selectedComponents ?? (designerHost != null ? (IEnumerable)designerHost.Container.Components : new object[0]);
			foreach (Control control in components.OfType<Control>())
			{
				if (validationProvider != null && validationProvider.CanExtend(control))
					uxControls.Items.Add(control);
			}
			uxControls.SelectedIndexChanged += (s, e) =>
				uxRule.SelectedObject = validationProvider?.GetValidationRule(uxControls.SelectedItem as Control);
			FormClosed += (s, e) => NotifyChanged();
		}

		// The rules are edited in place: the designer is told the provider changed, so the form's code is written again.
		private void NotifyChanged()
		{
			var changeService = designerHost?.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (changeService != null && validationProvider != null)
				changeService.OnComponentChanged(validationProvider, null, null, null);
		}
	}
}
