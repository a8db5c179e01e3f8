using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Analizy
{
	/// <summary>
	/// Formularz edycji analizy.
	/// </summary>
	public partial class EdycjaAnalizyView : OpEditForm, IEdycjaAnalizyView
	{
	}
}
