namespace Optima.Common.View.Presenters.ListEventArgs
{
	/// <summary>
	/// Komisja edytora list usuwa zestaw wierszy z ich listy (podlisty)
	/// </summary>
	public class ComSublistItemsDeletedEventArgs : ComListItemsDeletedEventArgs
	{
		#region Constructors
		/// <summary>
		/// Same data as the list version; a separate type lets sub-list handlers be told apart.
		/// </summary>
		public ComSublistItemsDeletedEventArgs(object[] items, object[] notDeletedItems)
			: base(items, notDeletedItems)
		{
		}
		#endregion
	}
}
