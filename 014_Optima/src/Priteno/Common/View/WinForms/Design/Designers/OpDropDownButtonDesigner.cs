/*
 * Adds the dropdown button's action list to the smart-tag lists that ControlDesigner already
 * supplies for the control.
 */
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using Priteno.Common.View.WinForms.Controls;
using DropDownButtonDesigners;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	public class OpDropDownButtonDesigner : ControlDesigner
	{
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection actionLists = base.ActionLists;

				this.AddDesignerActions(actionLists);

				return actionLists;
			}
		}

		private void AddDesignerActions(DesignerActionListCollection actionLists)
		{
			// base.ActionLists hands back the base designer's stored collection on every read.
			// Without this check, each read would append another DropDownButtonActionList to it.
			if (!actionLists.OfType<DropDownButtonActionList>().Any())
			{
				actionLists.Add(new DropDownButtonActionList(this.Component));
			}
		}
	}
}
