// RadioButtonDesigner: declared nowhere; the Visual Studio designer HiddenRadioButton names in [Designer].
// It adds nothing to the framework's ControlDesigner; it is used only at design time.
using System.Windows.Forms.Design;

namespace ControlDesigners
{
	public class RadioButtonDesigner : ControlDesigner
	{
	}
}
