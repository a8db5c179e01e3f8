// OpRadioGroupItemCollectionEditor: declared nowhere in the first commit; OpRadioGroupItemCollection names it
// as its property-grid editor. Written like the collection editors in Optima Design/Editors.
using System;
using System.ComponentModel.Design;

namespace Priteno.Common.View.WinForms.Design.Editors
{
	/// <summary>
	/// Property-grid editor of a radio group's items: new entries are OpRadioGroupItem.
	/// </summary>
	public class OpRadioGroupItemCollectionEditor : CollectionEditor
	{
		public OpRadioGroupItemCollectionEditor(Type type)
			: base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(Optima.Common.View.WinForms.Controls.OpRadioGroupItem);
		}
	}
}
