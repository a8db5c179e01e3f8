/*
 * Declares a class with no members and no designer base type.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using Priteno.Common.View.WinForms.Controls;

namespace Priteno.Common.View.WinForms.Design.Designers
{
	public class OpCurrencySettledAmountDesigner
	{
	}
}
