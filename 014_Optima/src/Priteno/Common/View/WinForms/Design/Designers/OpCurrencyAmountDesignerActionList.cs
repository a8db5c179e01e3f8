/*
 * Supplies the smart-tag panel for a currency amount control, with two boolean toggles under one
 * header. Each toggle reads the control's property directly and writes it through PropertySetter
 * by name. DateAvailable maps onto the control's DataKurVisible property, not onto one of its own
 * name.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using Priteno.Common.View.WinForms.Controls;
using PropertyHelpers;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpCurrencyAmount = Optima.Common.View.WinForms.Controls.OpCurrencyAmount;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	#region OpCurrencyAmountDesignerActionList

	[Localizable(false)]
	public class OpCurrencyAmountDesignerActionList : DesignerActionList
	{
		#region Private fields

		private OpCurrencyAmount baseControl;
		private DesignerActionUIService uiService;

		#endregion

		public OpCurrencyAmountDesignerActionList(IComponent component) : base(component)
		{
			uiService = null;
			this.baseControl = component as OpCurrencyAmount;
			this.uiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			var collection = new DesignerActionItemCollection();
			// Items are added only when the component was an OpCurrencyAmount. Otherwise the cast
			// left baseControl null and the panel stays empty.
			if (this.baseControl != default(OpCurrencyAmount))
			{
				collection.Add(new DesignerActionHeaderItem("CurrencyAmount"));
				// The first argument must name a property of this class; the second is the text
				// shown in the panel.
				collection.Add(new DesignerActionPropertyItem("DateAvailable", "Data dostępna", "CurrencyAmount"));
				collection.Add(new DesignerActionPropertyItem("AmountAvailable", "Kwota dostępna", "CurrencyAmount"));
			}
			return collection;
		}

		#region Public properties

		public bool DateAvailable
		{
			get { return this.baseControl.DataKurVisible; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "DataKurVisible", value); }
		}

		public bool AmountAvailable
		{
			get { return this.baseControl.AmountAvailable; }
			set { PropertySetter.SetPropertyValue(this.baseControl, "AmountAvailable", value); }
		}

		#endregion
	}

	#endregion
}
