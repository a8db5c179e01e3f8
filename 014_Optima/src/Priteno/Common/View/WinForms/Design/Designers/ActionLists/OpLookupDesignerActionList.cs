/*
 * Adds lookup-type and character-casing items on top of the base lookup smart tag, and stores the
 * chosen lookup type that the setter applies to the control through LookupControlBinder.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using Priteno.Common.View.WinForms.Lookups;
using System.Windows.Forms;
using LookupControlBinding;
using PropertyHelpers;

using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using LookupType = Optima.Common.View.WinForms.Lookups.LookupType;
namespace Priteno.Common.View.WinForms.Design.Designers.ActionLists
{
	[Localizable(false)]
	public class OpLookupDesignerActionList : OpLookupBaseDesignerActionList
	{
		/// <summary>
		/// Kept only by this list and starting at None. The getter returns this field rather than
		/// reading the control, so a new instance of the list shows None whatever the control
		/// holds.
		/// </summary>
		protected LookupType type;

		public OpLookupDesignerActionList(IComponent component)
			: base(component)
		{
			type = LookupType.None;
		}

		[DesignOnly(true)]
		[DefaultValue(LookupType.None)]
		public virtual LookupType DefaultLookupType
		{
			get { return type; }
			// Applies the general lookup properties and then the button text; the grid subclass
			// overrides this property.
			set
			{
				type = value;
				LookupControlBinder.ApplyLookupProperties(lookupControl, type);
				LookupControlBinder.ApplyButtonText(lookupControl.Button, type);
			}
		}

		[DefaultValue(CharacterCasing.Normal)]
		public CharacterCasing EditorCharacterCasing
		{
			get { return lookupControl.EditorCharacterCasing; }
			set { PropertySetter.SetPropertyValue(lookupControl, "EditorCharacterCasing", value); }
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			// Starts from the base items and appends these groups after them, each behind an
			// overridable switch.
			var items = base.GetSortedActionItems();

			if (lookupControl != null)
			{
				if (AllowCharacterCasingActionItem)
				{
					items.Add(new DesignerActionHeaderItem("Character Casing"));
					items.Add(new DesignerActionPropertyItem("EditorCharacterCasing", "Editor character casing", "Character Casing"));
				}

				if (AllowDefaultValuesActionItem)
				{
					items.Add(new DesignerActionHeaderItem("Default Values"));
					items.Add(new DesignerActionPropertyItem("DefaultLookupType", "Set default values for lookup type", "Default Values"));
				}
			}

			return items;
		}

		/// <summary>
		/// Both switches return true here; subclasses return false to drop the matching group.
		/// </summary>
		protected virtual bool AllowCharacterCasingActionItem
		{
			get { return true; }
		}

		protected virtual bool AllowDefaultValuesActionItem
		{
			get { return true; }
		}
	}
}
