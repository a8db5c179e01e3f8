using System;

namespace Optima.Common.View.Presenters.ListEventArgs
{
	/// <summary>
	/// Podgląd listy komponentów pyta przed usunięciem, czy usunąć wybrane obiekty.
	/// Ta klasa umożliwia komponentom listy biznesowej uzupełnić tekst zawierający
	/// informacje wyświetlane użytkownikowi w tym momencie, na przykład jeżeli użytkownik 
	/// usuwa zestaw obiektów,to zawartość może wyglądać tak:
	/// 
	/// "Czy na pewno usunąć 3 zestawy?
	/// Zostanie bezpowrotnie usuniętych ponad 100 skonfigurowanych produktów"
	/// </summary>
	public class ComListItemDeleteDescriptionEventArgs : EventArgs
	{
		#region Fields
		private readonly object _item;
		private readonly object _listItem;
		private string _deleteDescription;
		#endregion
		#region Constructors
		/// <summary>
		/// The description starts empty rather than null, so handlers can append to it directly.
		/// </summary>
		public ComListItemDeleteDescriptionEventArgs(object item, object listItem)
		{
			_deleteDescription = string.Empty;
			_item = item;
			_listItem = listItem;
		}
		#endregion
		#region Properties
		public object Item { get { return _item; } }
		/// <summary>
		/// Składowa listy biznesowej
		/// </summary>
		public object ListItem { get { return _listItem; } }
		/// <summary>
		/// Handlers fill this text; it stays empty when no handler adds anything.
		/// </summary>
		public string DeleteDescription
		{
			get { return _deleteDescription; }
			set { _deleteDescription = value; }
		}
		#endregion
	}
}
