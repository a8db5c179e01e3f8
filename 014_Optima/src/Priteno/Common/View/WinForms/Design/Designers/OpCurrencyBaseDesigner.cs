/*
 * Designs a composite currency control with eight child controls. Initialize exposes all eight to
 * the designer, the SnapLines getter adds snap lines for each of them, and five of them are passed
 * to AdjustButton once the control's Load event fires. Initialize must run first, since it stores
 * the control and wires the Load handler that the other members depend on.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using Priteno.Common.View.WinForms.Controls;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using CustomizedParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.CustomizedParentControlDesigner;
using OpCurrencyBase = Optima.Common.View.WinForms.Controls.OpCurrencyBase;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpCurrencyBaseDesigner : CustomizedParentControlDesigner
	{
		private OpCurrencyBase baseControl;

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// The component must be an OpCurrencyBase; otherwise baseControl is null and the Load
			// subscription below throws.
			this.baseControl = component as OpCurrencyBase;
			this.drawAdornmentBorder = true;

			// OnLoad runs when the control raises Load, which is after this method has returned.
			this.baseControl.Load += this.OnLoad;

			// The second argument is the name under which the child is exposed to the user, and it
			// matches the control's property of that name.
			this.EnableDesignMode(this.baseControl.LabelCurrency, "LabelCurrency");
			this.EnableDesignMode(this.baseControl.DropDownCurrency, "DropDownCurrency");
			this.EnableDesignMode(this.baseControl.DropDownExchangeType, "DropDownExchangeType");
			this.EnableDesignMode(this.baseControl.SpinDenominator, "SpinDenominator");
			this.EnableDesignMode(this.baseControl.LabelEquation, "LabelEquation");
			this.EnableDesignMode(this.baseControl.SpinNumerator, "SpinNumerator");
			this.EnableDesignMode(this.baseControl.LabelDateExchange, "LabelDateExchange");
			this.EnableDesignMode(this.baseControl.DateExchange, "DateExchange");
		}


		public override IList SnapLines
		{
			get
			{
				// The children's lines are appended to the list from the base designer, and that
				// same list is returned.
				IList snapLines = base.SnapLines;
				this.AddDefaultSnapLines(snapLines, this.baseControl.DropDownCurrency);
				this.AddDefaultSnapLines(snapLines, this.baseControl.LabelCurrency);
				this.AddDefaultSnapLines(snapLines, this.baseControl.DropDownExchangeType);
				this.AddDefaultSnapLines(snapLines, this.baseControl.SpinDenominator);
				this.AddDefaultSnapLines(snapLines, this.baseControl.LabelEquation);
				this.AddDefaultSnapLines(snapLines, this.baseControl.SpinNumerator);
				this.AddDefaultSnapLines(snapLines, this.baseControl.LabelDateExchange);
				this.AddDefaultSnapLines(snapLines, this.baseControl.DateExchange);
				return snapLines;
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The three labels are not passed to AdjustButton; only the five editor children are.
			this.AdjustButton(this.baseControl.DropDownCurrency);
			this.AdjustButton(this.baseControl.DropDownExchangeType);
			this.AdjustButton(this.baseControl.SpinDenominator);
			this.AdjustButton(this.baseControl.SpinNumerator);
			this.AdjustButton(this.baseControl.DateExchange);
		}
	}
}
