namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Klasa przechowuje informacje o użytkowniku WMS posiadającego uprawnienia PIN-u ochronnego
	/// </summary>
	public class SuperUser : ISuperUser
	{
		/// <inheritdoc/>
		public string Login { get; set; }

		/// <inheritdoc/>
		public string Host { get; set; }

		/// <inheritdoc/>
		public string WindowsIdentity { get; set; }

		/// <summary>
		/// Wyswietla informację o użytkownku
		/// </summary>
		public override string ToString()
		{
			// Null fields appear as empty text, so a missing host still yields a complete line.
			return "Login użytkownika WMS: " + this.Login + ", nazwa komputera: " + this.Host + ", użytkownik Windows: " + this.WindowsIdentity;
		}
	}
}
