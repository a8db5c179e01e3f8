using Optima.Common.DataAccess;

namespace Optima.Common.View
{
	/// <summary>
	/// Rozszerzony interfejs dla list opartych o providera danych
	/// </summary>
	public interface IProviderTreeListView : IProviderListView, IProviderListViewBase
	{
		/// <summary>
		/// Ustawienie providera danych dla TreeView
		/// </summary>
		ITreeDataProvider TreeDataProvider { set; }
	}
}
