// The Priteno controls name the image-name editor under Priteno.Common.View.WinForms.Design.Editors;
// it is the Optima one (missing from the first commit, see Optima/.../Design/Editors).
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Design.Editors {
	public class OpImageFromGlobalResourcesEditor : Optima.Common.View.WinForms.Design.Editors.OpImageFromGlobalResourcesEditor {
	}
}
