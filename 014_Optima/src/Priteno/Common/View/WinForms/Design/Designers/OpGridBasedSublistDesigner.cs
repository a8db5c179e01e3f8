/*
 * Designs a grid-based sublist control. Initialize removes sizing members from its buttons and
 * flow panel, exposes the inner grid, view, buttons and panel to the designer, and subscribes to
 * component add and remove notifications. Unnamed grid columns and repository items that belong to
 * this control are placed into the sublist's own container when added, and removing the sublist
 * also removes its view and grid from the nested container. The other members add the sublist's
 * smart-tag list and snap lines for its buttons and grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Sublists;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using ICustomDescriptorSupport = Optima.Common.View.WinForms.Controls.Inner.ICustomDescriptorSupport;
using OpGridBasedSublistControl = Optima.Common.View.WinForms.Sublists.OpGridBasedSublistControl;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpGridBasedSublistDesigner : OpBaseUserControlDesigner
	{
		#region Private fields

		/// <summary>
		/// Set once in Initialize and read by every other member of this designer.
		/// </summary>
		private OpGridBasedSublistControl baseControl;

		#endregion

		#region Overriden methods

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// The host must supply IComponentChangeService. The handlers only run on later
			// component changes, after baseControl below has been assigned.
			var changeComponent = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			changeComponent.ComponentAdded += OnComponentAdded;
			changeComponent.ComponentRemoving += OnComponentRemoving;

			this.baseControl = component as OpGridBasedSublistControl;
			this.drawAdornmentBorder = true;

			// The casts below require each button and the flow panel to implement
			// ICustomDescriptorSupport. The strings must match member names on those controls, and
			// the flow panel also drops FlowDirection.
			if (this.baseControl != default(OpGridBasedSublistControl))
			{
				((ICustomDescriptorSupport) this.baseControl.AddButton).CustomRemoveProperties("Size", "Anchor");
				((ICustomDescriptorSupport) this.baseControl.AddButton).CustomRemoveEvents("SizeChanged");

				((ICustomDescriptorSupport) this.baseControl.EditButton).CustomRemoveProperties("Size", "Anchor");
				((ICustomDescriptorSupport) this.baseControl.EditButton).CustomRemoveEvents("SizeChanged");

				((ICustomDescriptorSupport) this.baseControl.DeleteButton).CustomRemoveProperties("Size", "Anchor");
				((ICustomDescriptorSupport) this.baseControl.DeleteButton).CustomRemoveEvents("SizeChanged");

				((ICustomDescriptorSupport) this.baseControl.MultiInsertButton).CustomRemoveProperties("Size", "Anchor");
				((ICustomDescriptorSupport) this.baseControl.MultiInsertButton).CustomRemoveEvents("SizeChanged");

				((ICustomDescriptorSupport) this.baseControl.FlowLayoutPanel).CustomRemoveProperties("Size", "Anchor", "FlowDirection");

				// Each part is exposed under the given name, which matches the control's property
				// of that name.
				this.EnableDesignMode(this.baseControl.GridView, "GridView");
				this.EnableDesignMode(this.baseControl.Grid, "Grid");
				this.EnableDesignMode(this.baseControl.AddButton, "AddButton");
				this.EnableDesignMode(this.baseControl.MultiInsertButton, "MultiInsertButton");
				this.EnableDesignMode(this.baseControl.EditButton, "EditButton");
				this.EnableDesignMode(this.baseControl.DeleteButton, "DeleteButton");
				this.EnableDesignMode(this.baseControl.FlowLayoutPanel, "FlowLayoutPanel");
			}
		}

		#region Context menu related logic

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// A new collection is built on each read, so adding the sublist action list here
				// does not pile up copies across reads. The base lists come first in the panel.
				var actionLists = new DesignerActionListCollection();
				actionLists.AddRange(base.ActionLists);
				actionLists.Add(new GridBasedSublistDesignerActionList(this.baseControl));
				return actionLists;
			}
		}		

		#endregion

		public override IList SnapLines
		{
			get
			{
				IList snapLines = base.SnapLines;

				// The buttons' coordinates are shifted by the flow panel's position, which places
				// their snap lines in the sublist control's coordinate space.
				int leftMod = (int) this.baseControl.FlowLayoutPanel.Left;
				int topMod = (int) this.baseControl.FlowLayoutPanel.Top;

				// Right and Bottom lie one past the last pixel, so 1 is subtracted. For example, a
				// button at Left 5 with Width 75 inside a panel at Left 100 gives a left line at
				// 105 and a right line at 5 + 75 + 100 - 1 = 179.
				snapLines.Add(new SnapLine(SnapLineType.Left, this.baseControl.AddButton.Left + leftMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Right, this.baseControl.AddButton.Right + leftMod - 1, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Top, this.baseControl.AddButton.Top + topMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Bottom, this.baseControl.AddButton.Bottom + topMod - 1, SnapLinePriority.Medium));

				snapLines.Add(new SnapLine(SnapLineType.Left, this.baseControl.EditButton.Left + leftMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Right, this.baseControl.EditButton.Right + leftMod - 1, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Top, this.baseControl.EditButton.Top + topMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Bottom, this.baseControl.EditButton.Bottom + topMod - 1, SnapLinePriority.Medium));

				snapLines.Add(new SnapLine(SnapLineType.Left, this.baseControl.DeleteButton.Left + leftMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Right, this.baseControl.DeleteButton.Right + leftMod - 1, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Top, this.baseControl.DeleteButton.Top + topMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Bottom, this.baseControl.DeleteButton.Bottom + topMod - 1, SnapLinePriority.Medium));

				snapLines.Add(new SnapLine(SnapLineType.Left, this.baseControl.MultiInsertButton.Left + leftMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Right, this.baseControl.MultiInsertButton.Right + leftMod - 1, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Top, this.baseControl.MultiInsertButton.Top + topMod, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Bottom, this.baseControl.MultiInsertButton.Bottom + topMod - 1, SnapLinePriority.Medium));

				// The grid adds only right and bottom lines, taken from its own bounds with no
				// panel offset.
				snapLines.Add(new SnapLine(SnapLineType.Right, this.baseControl.Grid.Right - 1, SnapLinePriority.Medium));
				snapLines.Add(new SnapLine(SnapLineType.Bottom, this.baseControl.Grid.Bottom - 1, SnapLinePriority.Medium));

				return snapLines;
			}
		}

		#endregion

		#region Handling Component events

		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			// Without an INestedContainer service nothing is removed.
			var service = this.GetService(typeof(INestedContainer)) as INestedContainer;
			if (service != null)
			{
				// Only removal of the sublist itself triggers this, and the view is removed before
				// the grid.
				if (e.Component.Equals(this.baseControl))
				{
					service.Remove(this.baseControl.GridView);
					service.Remove(this.baseControl.Grid);
				}
			}
		}

		private void OnComponentAdded(object sender, ComponentEventArgs e)
		{
			// Only unnamed components are handled; a component whose site already has a name is
			// left where it is.
			if (String.IsNullOrEmpty(e.Component.Site.Name))
			{
				// A column counts only if its View is this sublist's GridView. It is then added to
				// the container that holds the sublist itself.
				if (e.Component is GridColumn && ((GridColumn) e.Component).View == this.baseControl.GridView)
				{
					this.Component.Site.Container.Add(e.Component);
				}

				// Repository items qualify when the control's RepositoryItems collection contains
				// them. This check runs independently of the column check above.
				if (e.Component is RepositoryItem && this.baseControl.RepositoryItems.Contains((RepositoryItem) e.Component))
				{
					this.Component.Site.Container.Add(e.Component);
				}
			}
		}

		#endregion
	}
}
