/*
 * Designer action list for the grid lookup control. Choosing a default lookup type applies
 * grid-specific properties and the button text, and the drop-down grid stands in as the editor
 * that the base sizing code measures.
 */
using System.ComponentModel;
using Priteno.Common.View.WinForms.Lookups;
using System.Windows.Forms;
using LookupControlBinding;

using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using LookupType = Optima.Common.View.WinForms.Lookups.LookupType;
using OpGridLookupControl = Optima.Common.View.WinForms.Lookups.OpGridLookupControl;
namespace Priteno.Common.View.WinForms.Design.Designers.ActionLists
{
	public class OpGridLookupDesignerActionList : OpLookupDesignerActionList
	{
		private readonly OpGridLookupControl opGridLookup;

		public OpGridLookupDesignerActionList(IComponent component)
			: base(component)
		{
			opGridLookup = (OpGridLookupControl)component;
		}

		public override LookupType DefaultLookupType
		{
			get { return type; }
			// The value goes into the shared type field so the getter reflects it. The grid
			// variant of the binder call replaces the general one that the base setter uses.
			set
			{
				type = value;
				LookupControlBinder.ApplyGridLookupProperties(opGridLookup, type);
				LookupControlBinder.ApplyButtonText(opGridLookup.Button, type);
			}
		}

		protected override Control Editor
		{
			get { return opGridLookup.DropDownGrid; }
		}
	}
}
