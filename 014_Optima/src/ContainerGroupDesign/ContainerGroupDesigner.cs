/*
 * A component designer for forms that adds a smart-tag action to wrap the form's top-level
 * controls in one fill-docked OpGroup and to unwrap them again. AddContainerGroup creates the
 * group through the designer host, puts it on the form, then moves each other movable control into
 * it. RemoveContainerGroup moves the group's children back to the form and destroys the group.
 * FindContainerGroup recognizes the wrapped state: exactly one OpGroup at form level and no other
 * movable control beside it. ZIndexControl and RibbonControl items stay on the form throughout.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using ContainerGroupDesigners;

namespace ContainerGroupDesign
{
	class ContainerGroupDesigner : ComponentDesigner
	{
		#region Overrides
		/// <summary>
		/// Keeps the base actions and appends ContainerGroupActionList, which receives this
		/// designer so its items can call the public methods below.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				var actions = new DesignerActionListCollection();
				actions.AddRange(base.ActionLists);
				actions.Add(new ContainerGroupActionList(this));
				return actions;
			}
		}
		#endregion

		public void AddContainerGroup()
		{
            // Returns without change when the form is already wrapped, so a repeated call does not
            // nest a second group.
            if (HasContainerGroup()) return;
            
            var f = ParentComponent as Form;
            if (f == null)
            {
                MessageBox.Show("Error: ParentComponent is not a Form");
                return;
            }
            var dh = GetService(typeof (IDesignerHost)) as IDesignerHost;
            if (dh == null)
            {
                MessageBox.Show("Error: Cannot obtain DesignerHost Service");
                return;
            }
            // Creating through IDesignerHost registers the component with the designer under this
            // name, so it is sited and can later be removed by DestroyComponent.
            var group = dh.CreateComponent(typeof (OpGroup), "uxFormDockingSupportGroup") as OpGroup;
            if (group == null)
            {
                MessageBox.Show("Error: Cannot create OpGroup component");
                return;
            }
        	group.BorderStyle = BorderStyles.NoBorder;
            group.Dock = DockStyle.Fill;
            group.ShowCaption = false;
            group.TabIndex = 0;
            group.Text = string.Empty;
            group.Visible = true;

            // The group is added before the snapshot is taken, so the snapshot contains it and the
            // loop must skip it.
            f.Controls.Add(group);
            // Iterates over an array copy because controls are removed from f.Controls inside the
            // loop.
            foreach (Control c in CollectionExtensions.ToArray<Control>(f.Controls))
            {
                if (c == group)
                {
                    continue;
                }
                if (!IsMovableControl(c))
                {
                    continue;
                }
                f.Controls.Remove(c);
                group.Controls.Add(c);
            }
		}

		/// <summary>
		/// Does nothing unless FindContainerGroup recognizes the wrapped state.
		/// </summary>
		public void RemoveContainerGroup()
		{
            var f = ParentComponent as Form;
            if (f == null) return;

            var group = FindContainerGroup();
            if (group == null) return;

            // Copied again because the group's collection shrinks with each removal.
            foreach (Control c in CollectionExtensions.ToArray<Control>(group.Controls))
            {
                group.Controls.Remove(c);
                f.Controls.Add(c);
            }

            var dh = GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (dh != null)
            {
                dh.DestroyComponent(group);
            }
            else
            {
                // Without a designer host the group can't be destroyed; with Visible false,
                // HasContainerGroup reports false.
                group.Visible = false;
                group.SendToBack();
            }
		}

        /// <summary>
        /// An OpGroup docked Top, with nothing else movable on the form, is found by
        /// FindContainerGroup but yields false here.
        /// </summary>
        public bool HasContainerGroup()
        {
            var group = FindContainerGroup();
            return group != null  && group.Visible && group.Dock == DockStyle.Fill;
        }

        /// <summary>
        /// Returns null for zero or several top-level OpGroups, or when any other control is
        /// movable; e.g. one OpGroup plus a RibbonControl returns the group, one OpGroup plus a
        /// Button returns null.
        /// </summary>
        private OpGroup FindContainerGroup()
        {
            var f = ParentComponent as Form;
            if (f == null) return null;
            var controls = CollectionExtensions.ToArray<Control>(f.Controls);
            var groups = Array.FindAll(controls, c => c is OpGroup);
            if (groups.Length != 1) return null;
            var other = controls.Except(groups);
            if (other.Any(IsMovableControl)) return null;
            return (OpGroup)groups[0];
        }

        #region Funkcje pomocnicze
        
        /// <summary>
        /// Any control that is neither a ZIndexControl nor a RibbonControl counts as movable.
        /// </summary>
        private static bool IsMovableControl(Control control)
        {
            return !(control is ZIndexControl) && !(control is RibbonControl);
        }
        #endregion
        
        #region Construction
        public ContainerGroupDesigner()
        {
        }

        #endregion
    }
}
