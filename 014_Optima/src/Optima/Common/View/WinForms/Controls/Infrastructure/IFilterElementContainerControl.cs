using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Kontener dla kontrolek filtrujących. Pozwala na dodawanie container controli w container
	/// controlach. Container control może zawierać zagnieżdzone kilka elementów filtrujących oraz
	/// kontroli pomocniczych używanych przy edycji - tak gdzie zostaje głównie zwrócona kontrolka
	/// edycyjna.
	///
	/// 2013-08-27 - Zmiany:
	/// 1) Metoda ChildIsFilterElementControl.
	/// </summary>
	public interface IFilterElementContainerControl : IFilterElementControl, IEditValueControl, IEditValueView, Optima.Common.INamedValue
	{
		/// <summary>
		/// Tells nested filter controls apart from helper controls inside the container. Only
		/// nested filter controls take part in filtering.
		/// </summary>
		bool ChildIsFilterElementControl(Control control);
	}
}
