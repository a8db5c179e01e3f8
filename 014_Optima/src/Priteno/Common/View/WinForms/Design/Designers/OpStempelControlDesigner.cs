/*
 * Runs the base user-control designer's setup, then sets drawAdornmentBorder to true.
 */
using System.ComponentModel;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpStempelControlDesigner : OpBaseUserControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			this.drawAdornmentBorder = true;
		}
	}
}
