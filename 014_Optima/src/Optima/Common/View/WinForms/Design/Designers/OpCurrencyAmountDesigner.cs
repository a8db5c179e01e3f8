/*
 * Design-time support for OpCurrencyAmount. Initialize makes the four inner controls separately
 * selectable in the designer and subscribes to the control's Load event. At load, both spin
 * editors are passed to the inherited AdjustButton. The designer also adds one smart-tag list and
 * adds the inner controls' default snap lines.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using Optima.Common.View.WinForms.Controls;

using OpCurrencyAmountDesignerActionList = Priteno.Common.View.WinForms.Design.Designers.OpCurrencyAmountDesignerActionList;
using OpCurrencyBaseDesigner = Priteno.Common.View.WinForms.Design.Designers.OpCurrencyBaseDesigner;
namespace Optima.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpCurrencyAmountDesigner :OpCurrencyBaseDesigner
	{
		OpCurrencyAmount _amount;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

			_amount = component as OpCurrencyAmount;
			// The handler uses _amount, so it must be assigned before this subscription.
			_amount.Load += LoadCurrencyAmount;

			// Each inner control becomes selectable and editable in the designer under the given
			// name.
			EnableDesignMode(_amount.LabelAmount, "LabelAmount"); 
			EnableDesignMode(_amount.SpinAmountDenominator, "SpinAmountDenominator");
			EnableDesignMode(_amount.LabelAmountEquation, "LabelAmountEquation");
			EnableDesignMode(_amount.SpinAmountNumerator, "SpinAmountNumerator");
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection col = new DesignerActionListCollection();
				col.AddRange(base.ActionLists);
				
				col.Add(new OpCurrencyAmountDesignerActionList(_amount));

				return col;
			}
		}

		/// <summary>
		/// These snap lines use SpinDenominator and SpinNumerator, whereas design mode and Load use
		/// SpinAmountDenominator and SpinAmountNumerator.
		/// </summary>
		public override IList SnapLines
		{
			get
			{
				IList snaplines = base.SnapLines;
				AddDefaultSnapLines(snaplines, _amount.LabelAmount);
				AddDefaultSnapLines(snaplines, _amount.SpinDenominator);
				AddDefaultSnapLines(snaplines, _amount.LabelAmountEquation);
				AddDefaultSnapLines(snaplines, _amount.SpinNumerator);

				return snaplines;
			}
		}

		/// <summary>
		/// Runs when the control loads and passes both spin editors to the inherited AdjustButton.
		/// </summary>
		void LoadCurrencyAmount(object sender, EventArgs e)
		{
			AdjustButton(_amount.SpinAmountDenominator);
			AdjustButton(_amount.SpinAmountNumerator);
		}
	}
}
