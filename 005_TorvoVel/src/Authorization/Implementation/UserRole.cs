using TorvoVel.Main.Implementation;

namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Rola użytkownika
	/// </summary>
	public class UserRole : WelbelioBusinessObject, IUserRole
	{
		/// <inheritdoc/>
		public int Id { get; set; }

		/// <inheritdoc/>
		public string Name { get; set; }

		/// <inheritdoc/>
		public int Number { get; set; }
	}
}
