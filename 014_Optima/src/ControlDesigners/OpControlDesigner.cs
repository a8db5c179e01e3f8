// OpControlDesigner: missing from the first commit; the Visual Studio designer of the design-time
// controls (OpLabelDesign, OpCheckBoxDesign, OpTabPageDesign), which name it in [Designer]. It adds
// nothing to the framework's ControlDesigner; it is used only at design time.
using System.Windows.Forms.Design;

namespace ControlDesigners
{
	public class OpControlDesigner : ControlDesigner
	{
	}
}
