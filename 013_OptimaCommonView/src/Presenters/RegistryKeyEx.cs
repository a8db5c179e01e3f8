using Microsoft.Win32;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Rozszerzenia klucza rejestru nie zgłaszające wyjątków
	/// </summary>
	public static class RegistryKeyEx
	{
		/// <summary>
		/// Odczytuje wartość z podklucza, w razie błędu zwraca null
		/// </summary>
		public static object GetValueNoEx(this RegistryKey Root, string SubKey, string Value)
		{
			object result = null;
			try
			{
				RegistryKey key = Root.OpenSubKey(SubKey);
				if (key != null)
				{
					result = key.GetValue(Value);
					key.Close();
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Zapisuje wartość w podkluczu, ignorując błędy
		/// </summary>
		public static void SetValueNoEx(this RegistryKey Root, string SubKey, string Name, object Value)
		{
			try
			{
				// CreateSubKey creates the subkey if it does not exist. Write failures are
				// ignored.
				RegistryKey key = Root.CreateSubKey(SubKey);
				if (key != null)
				{
					key.SetValue(Name, Value);
					key.Close();
				}
			}
			catch
			{
			}
		}
	}
}
