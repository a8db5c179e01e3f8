/*
 * Designer action list for the drop-down-button lookup control. It keeps every smart-tag item of
 * the grid lookup list and changes only which child control the base sizing code treats as the
 * button.
 */
using System.ComponentModel;
using Priteno.Common.View.WinForms.Lookups;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpDropDownButtonLookupControl = Optima.Common.View.WinForms.Lookups.OpDropDownButtonLookupControl;
namespace Priteno.Common.View.WinForms.Design.Designers.ActionLists
{
	public class OpDropDownButtonLookupDesignerActionList : OpGridLookupDesignerActionList
	{
		private readonly OpDropDownButtonLookupControl opDropDownButtonLookup;

		public OpDropDownButtonLookupDesignerActionList(IComponent component)
			: base(component)
		{
			opDropDownButtonLookup = (OpDropDownButtonLookupControl)component;
		}

		/// <summary>
		/// ResizeLookup reads this control's width, height and margins, so the drop-down button
		/// sets the size of the first row.
		/// </summary>
		protected override Control Button
		{
			get { return opDropDownButtonLookup.DropDownButton; }
		}
	}
}
