/*
 * Spin editor whose InitializeComponent applies an n2 format, a mask and value bounds.
 */
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem( true )]
	public partial class OpCurrencyEdit : OpSpin
	{
		public OpCurrencyEdit()
		{
			InitializeComponent();
		}
	}
}
