/*
 * Builds the smart-tag panel for a grid-based sublist control at design time. Each public property
 * wraps one property of the wrapped control: it reads that property directly and writes it through
 * PropertySetter by name. GetSortedActionItems lists these properties under two headers. The
 * designer action framework binds each DesignerActionPropertyItem to the property of this class
 * that has the same name. The properties only work when the constructor receives a component of
 * the sublist type; for any other component the panel is empty.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using Optima.Common.View.WinForms.Sublists;
using Priteno.Common.View.WinForms;
using PropertyHelpers;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridBasedSublistControl = Optima.Common.View.WinForms.Sublists.OpGridBasedSublistControl;
using SublistButtonPosition = Optima.Common.View.WinForms.Sublists.SublistButtonPosition;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class GridBasedSublistDesignerActionList : DesignerActionList
	{
		#region Private fields

		/// <summary>
		/// Null when the component given to the constructor is not an OpGridBasedSublistControl;
		/// every property accessor dereferences it.
		/// </summary>
		private OpGridBasedSublistControl baseControl;
		/// <summary>
		/// Looked up from the component's site. It must be available whenever InsertButton or
		/// MultiInsertButton is set, because those setters call Refresh on it.
		/// </summary>
		private DesignerActionUIService uiService;

		#endregion

		public GridBasedSublistDesignerActionList(IComponent component) : base(component)
		{
			this.uiService = null;
			this.baseControl = component as OpGridBasedSublistControl;
			this.uiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		#region Public properties

		[Description("Show/Hide insert button at design time.")]
		[DefaultValue(true)]
		public bool InsertButton
		{
			get { return this.baseControl.AllowInsert; }
			set
			{
				// The string must match the control's property name exactly, and a mismatch is not
				// caught at compile time.
				PropertySetter.SetPropertyValue(this.baseControl, "AllowInsert", value);
				// Refresh redraws the smart-tag panel for the control so it shows the new value.
				// Only this setter and the MultiInsertButton setter do so.
				this.uiService.Refresh(this.baseControl);
			}
		}

		[Description("Show/Hide edit button at design time.")]
		[DefaultValue(true)]
		public bool EditButton
		{
			get { return this.baseControl.AllowEdit; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "AllowEdit", value); }
		}

		[Description("Show/Hide delete button at design time.")]
		[DefaultValue(true)]
		public bool DeleteButton
		{
			get { return this.baseControl.AllowDelete; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "AllowDelete", value); }
		}

		[Description("Show/Hide insert button with options at design time.")]
		[DefaultValue(false)]
		public bool MultiInsertButton
		{
			get { return this.baseControl.AllowMultiInsert; }
			set
			{
				PropertySetter.SetPropertyValue(this.baseControl, "AllowMultiInsert", value);
				this.uiService.Refresh(this.baseControl);
			}
		}

		[DefaultValue(SublistButtonPosition.Right)]
		public SublistButtonPosition ButtonPosition
		{
			get { return this.baseControl.ButtonPosition; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "ButtonPosition", value); }
		}

		[DefaultValue(default(ViewId))]
		public ViewId EditViewId
		{
			get { return this.baseControl.EditViewId; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "EditViewId", value); }
		}

		#endregion

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			var collection = new DesignerActionItemCollection();
			// Without a sublist control the collection stays empty, so no items appear and the
			// panel never reaches the property accessors.
			if (this.baseControl != default(OpGridBasedSublistControl))
			{
				// Items show in the order they are added. Each property item's third argument is
				// the category that places it under the header of the same name.
				collection.Add(new DesignerActionHeaderItem("Buttons"));

				collection.Add(new DesignerActionPropertyItem("InsertButton", "Insert button", "Buttons"));

				collection.Add(new DesignerActionPropertyItem("EditButton", "Edit button", "Buttons"));

				collection.Add(new DesignerActionPropertyItem("DeleteButton", "Delete button", "Buttons"));

				collection.Add(new DesignerActionPropertyItem("MultiInsertButton", "MultiInsert button", "Buttons"));

				collection.Add(new DesignerActionPropertyItem("ButtonPosition", "Button position", "Buttons"));

				collection.Add(new DesignerActionHeaderItem("Sublist"));

				// The first argument names a property of this class, here EditViewId, and the
				// second is the label shown in the panel.
				collection.Add(new DesignerActionPropertyItem("EditViewId", "Edit ViewId", "Sublist"));
			}
			return collection;
		}
	}
}
