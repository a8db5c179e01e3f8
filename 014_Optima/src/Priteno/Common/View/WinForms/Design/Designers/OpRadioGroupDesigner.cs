/*
 * Design-time support for the radio group control: it offers an Edit Items verb, reports the
 * group's items as associated components, accepts any child control and destroys the items when
 * the group itself is removed in the designer. Removal tracking depends on Initialize, which
 * fetches the host and the change service and subscribes to ComponentRemoving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Design;
using Priteno.Common.View.WinForms.Controls;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRadioGroup = Optima.Common.View.WinForms.Controls.OpRadioGroup;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpRadioGroupDesigner : ParentControlDesigner
	{
		protected DesignerVerbCollection verbs;
		private IDesignerHost _designerHost;
		private IComponentChangeService _componentChangeService;

		public OpRadioGroupDesigner()
		{
			_designerHost = null;
			_componentChangeService = null;

			// Built once here, so Verbs returns the same collection every time.
			verbs = new DesignerVerbCollection(new[]
												   {
													   new DesignerVerb(
														   "Edit Items", EditItemsVerbEventHandler)
												   });
		}

		private void EditItemsVerbEventHandler(object sender, EventArgs e)
		{
			// Opens the editor for the Items property of the group's Properties object.
			EditorContextHelper.EditValue(this, OpRadioGroup.Properties, "Items");
		}

		#region ComponentDesigner

		public override ICollection AssociatedComponents
		{
			get
			{
				// The items are appended to the base list, so designer operations on the group
				// carry them along.
				ArrayList associatedComponents = new ArrayList(base.AssociatedComponents);
				associatedComponents.AddRange(OpRadioGroup.Properties.Items);

				return associatedComponents;
			}
		}

		#endregion //ComponentDesigner

		#region ControlDesigner

		public override bool CanParent(Control control)
		{
			return true;
		}

		#endregion //ControlDesigner

		#region ParentControlDesigner

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			_designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
			_componentChangeService = (IComponentChangeService)_designerHost.GetService(typeof(IComponentChangeService));
			_componentChangeService.ComponentRemoving += new ComponentEventHandler(_OnComponentRemoving);
		}

		private void _OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			// The event fires for every component removed from the container. Only removal of this
			// group's own control destroys its items through the host.
			if (e.Component == Control)
			{
				foreach (IComponent component in OpRadioGroup.Properties.Items)
				{
					_designerHost.DestroyComponent(component);
				}
			}
		}

		#endregion //ParentControlDesigner

		public OpRadioGroup OpRadioGroup
		{
			get { return Control as OpRadioGroup; }
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				return verbs;
			}
		}
	}
}
