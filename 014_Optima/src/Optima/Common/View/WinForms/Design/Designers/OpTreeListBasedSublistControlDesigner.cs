/*
 * Designer for OpTreeListBasedSublistControl. It exposes the control's inner tree list, buttons
 * and flow panel for design-time editing, adds snap lines at their edges, and provides a smart-tag
 * panel. Initialize hides sizing and layout members of the inner parts from the property grid. It
 * also listens for newly added components so that unnamed tree-list columns and repository items
 * belonging to the control join the designed control's container. The companion action list
 * mirrors the control's Allow flags, ButtonPosition and EditViewId, and writes every change
 * through PropertySetter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.XtraTreeList;
using Optima.Common.View.WinForms.Sublists;
using Optima.Common.View.WinForms.Controls;
using PropertyHelpers;
using Framework = System.Windows.Forms;   

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Design.Designers {
	[Localizable(false),]
	public class OpTreelistBasedSublistDesigner : OpBaseUserControlDesigner {
		/// <summary>
		/// Null when the designed component is of another type. Initialize and SnapLines skip their
		/// control-specific work in that case.
		/// </summary>
		private OpTreeListBasedSublistControl uc;
		/// <summary>
		/// base.Initialize must run first so that GetService can reach the designer site. The
		/// ComponentAdded subscription is made whatever the component's type.
		/// </summary>
		public override void Initialize(IComponent component) {
			base.Initialize(component);
			IComponentChangeService componentChange = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			componentChange.ComponentAdded += new ComponentEventHandler(componentAdded);

			uc = component as OpTreeListBasedSublistControl;
			drawAdornmentBorder = true;
			// Size and Anchor properties and the SizeChanged event are removed from each button's
			// descriptor, and the flow panel also loses FlowDirection, so these cannot be edited
			// in the property grid.
			if(uc != null) {
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.AddButton).CustomRemoveProperties(new string[] { "Size", "Anchor" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.AddButton).CustomRemoveEvents(new string[] { "SizeChanged" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.EditButton).CustomRemoveProperties(new string[] { "Size", "Anchor" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.EditButton).CustomRemoveEvents(new string[] { "SizeChanged" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.DeleteButton).CustomRemoveProperties(new string[] { "Size", "Anchor" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.DeleteButton).CustomRemoveEvents(new string[] { "SizeChanged" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.MultiInsertButton).CustomRemoveProperties(new string[] { "Size", "Anchor" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.MultiInsertButton).CustomRemoveEvents(new string[] { "SizeChanged" });
				((Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport)uc.FlowLayoutPanel).CustomRemoveProperties(new string[] { "Size", "Anchor", "FlowDirection" });

				// Makes each inner part designable under the given name, so its remaining
				// properties can be edited and kept under that name.
				EnableDesignMode(uc.TreeList, "TreeList");
				EnableDesignMode(uc.AddButton, "AddButton");
				EnableDesignMode(uc.MultiInsertButton, "MultiInsertButton");
				EnableDesignMode(uc.EditButton, "EditButton");
				EnableDesignMode(uc.DeleteButton, "DeleteButton");
				EnableDesignMode(uc.FlowLayoutPanel, "FlowLayoutPanel");
			}
		}

		/// <summary>
		/// Buttons sit inside the flow panel, so their coordinates are panel-relative and are
		/// shifted by the panel's Left and Top. Right and Bottom are one past the last pixel, hence
		/// the minus one. For example, a panel at Left 360 holding AddButton at Left 0, width 36,
		/// gives a left line at 360 and a right line at 395. The tree list gets only right and
		/// bottom lines, with no shift.
		/// </summary>
		public override IList SnapLines {
			get {
				IList list = base.SnapLines;				
				if(uc != null) {
					int leftOffset = uc.FlowLayoutPanel.Left;
					int topOffset = uc.FlowLayoutPanel.Top;
					list.Add(new SnapLine(SnapLineType.Left, uc.AddButton.Left + leftOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Right, uc.AddButton.Right + leftOffset - 1, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Top, uc.AddButton.Top + topOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Bottom, uc.AddButton.Bottom + topOffset - 1, SnapLinePriority.Medium));

					list.Add(new SnapLine(SnapLineType.Left, uc.EditButton.Left + leftOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Right, uc.EditButton.Right + leftOffset - 1, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Top, uc.EditButton.Top + topOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Bottom, uc.EditButton.Bottom + topOffset - 1, SnapLinePriority.Medium));

					list.Add(new SnapLine(SnapLineType.Left, uc.DeleteButton.Left + leftOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Right, uc.DeleteButton.Right + leftOffset - 1, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Top, uc.DeleteButton.Top + topOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Bottom, uc.DeleteButton.Bottom + topOffset - 1, SnapLinePriority.Medium));
					
					list.Add(new SnapLine(SnapLineType.Left, uc.MultiInsertButton.Left + leftOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Right, uc.MultiInsertButton.Right + leftOffset - 1, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Top, uc.MultiInsertButton.Top + topOffset, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Bottom, uc.MultiInsertButton.Bottom + topOffset - 1, SnapLinePriority.Medium));

					list.Add(new SnapLine(SnapLineType.Right, uc.TreeList.Right - 1, SnapLinePriority.Medium));
					list.Add(new SnapLine(SnapLineType.Bottom, uc.TreeList.Bottom - 1, SnapLinePriority.Medium));
				}
				return list;
			}
		}

		/// <summary>
		/// Built anew on each access: the inherited actions first, followed by a fresh action list
		/// bound to the control.
		/// </summary>
		public override DesignerActionListCollection ActionLists {
			get {
				DesignerActionListCollection actionLists = new DesignerActionListCollection();
				actionLists.AddRange(base.ActionLists);
				actionLists.Add(new TreelistBasedSublistDesignerActionList(uc));
				return actionLists;
			}
		}

		/// <summary>
		/// Only components with an empty site name are considered. A tree-list column of this
		/// control's tree list, or an item in the control's InnerRepositoryItems, is added to the
		/// container that holds the designed control.
		/// </summary>
		private void componentAdded(object sender, ComponentEventArgs e) {
			INestedContainer container = this.GetService(typeof(INestedContainer)) as INestedContainer;
			if(string.IsNullOrEmpty(e.Component.Site.Name)) {
				 if(e.Component is TreeListColumn && ((TreeListColumn)e.Component).TreeList == uc.TreeList) {
					this.Component.Site.Container.Add(e.Component);
				}
				if(e.Component is RepositoryItem && uc.InnerRepositoryItems.Contains(e.Component as RepositoryItem)) {
					this.Component.Site.Container.Add(e.Component); 
				}
			}
		}
	}

	#region DesignerActionList
	[Localizable(false),]
	public class TreelistBasedSublistDesignerActionList : DesignerActionList {
		private OpTreeListBasedSublistControl control;
		private DesignerActionUIService designerActionService;

		/// <summary>
		/// The action UI service is used by the InsertButton and MultiInsertButton setters to
		/// redraw the panel.
		/// </summary>
		public TreelistBasedSublistDesignerActionList(IComponent component) : base(component) {
			designerActionService = null;
			control = component as OpTreeListBasedSublistControl;
			this.designerActionService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		#region Properties
		/// <summary>
		/// Only this setter and the MultiInsertButton setter call Refresh afterwards. The other
		/// setters change the control without redrawing the smart-tag panel.
		/// </summary>
		[
			Description("Show/Hide insert button at design time."),
			DefaultValue(true),
		]
		public bool InsertButton {
			get {
				return control.AllowInsert;
			}
			set {
				PropertySetter.SetPropertyValue(control, "AllowInsert", value);
				designerActionService.Refresh(control);
			}
		}

		[
			Description("Show/Hide edit button at design time."),
			DefaultValue(true),
		]
		public bool EditButton {
			get {
				return control.AllowEdit;
			}
			set {
				PropertySetter.SetPropertyValue(control, "AllowEdit", value);
			}
		}

		[
			Description("Show/Hide delete button at design time."),
			DefaultValue(true),
		]
		public bool DeleteButton {
			get {
				return control.AllowDelete;
			}
			set {
				PropertySetter.SetPropertyValue(control, "AllowDelete", value);
			}
		}

		[
			Description("Show/Hide insert button with options at design time."),
			DefaultValue(false),
		]
		public bool MultiInsertButton {
			get {
				return control.AllowMultiInsert;
			}
			set {
				PropertySetter.SetPropertyValue(control, "AllowMultiInsert", value);
				designerActionService.Refresh(control);
			}
		}

		/// <summary>
		/// Carries no Description attribute, so the panel shows no hint text for this item.
		/// </summary>
		[
			DefaultValue(SublistButtonPosition.Right),
		]
		public SublistButtonPosition ButtonPosition {
			get {
				return control.ButtonPosition;
			}
			set {
				PropertySetter.SetPropertyValue(control, "ButtonPosition", value);
			}
		}

		[
			DefaultValue(ViewId.None)
		]
		public ViewId EditViewId {
			get {
				return control.EditViewId;
			}
			set {
				PropertySetter.SetPropertyValue(control, "EditViewId", value);
			}
		}

		#endregion Properties

		/// <summary>
		/// An empty collection, and so no smart-tag items, results when the component is not the
		/// expected control. Property items are resolved by name against this class's properties.
		/// Their category strings match the header texts, so each item is grouped under its header.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems() {
			DesignerActionItemCollection collection = new DesignerActionItemCollection();
			if(control != null) {
				collection.Add(new DesignerActionHeaderItem("Buttons"));
				
				collection.Add(new DesignerActionPropertyItem("InsertButton",
					"Insert button", "Buttons"));
				collection.Add(new DesignerActionPropertyItem("EditButton",
					"Edit button", "Buttons"));
				collection.Add(new DesignerActionPropertyItem("DeleteButton",
					"Delete button", "Buttons"));
				collection.Add(new DesignerActionPropertyItem("MultiInsertButton",
					"MultiInsert button", "Buttons"));
				collection.Add(new DesignerActionPropertyItem("ButtonPosition",
					"Button position", "Buttons"));
				
				collection.Add(new DesignerActionHeaderItem("Sublist"));
				collection.Add(new DesignerActionPropertyItem("EditViewId",
					"Edit ViewId", "Sublist"));
			}
			return collection;
		}
	}
	#endregion
}
