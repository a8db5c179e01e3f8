using TorvoVel.Main.Implementation;
using System;

namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Sesja użytkownika
	/// </summary>
	public class UserSession : WelbelioBusinessObject, IUserSession
	{
		/// <inheritdoc/>
		public string ApplicationName { get; set; }

		/// <inheritdoc/>
		public string HostName { get; set; }

		/// <inheritdoc/>
		public int Id { get; set; }

		/// <inheritdoc/>
		public Nullable<DateTime> LastActivity { get; set; }

		/// <inheritdoc/>
		public int PID { get; set; }

		/// <inheritdoc/>
		public int SessionId { get; set; }

		/// <inheritdoc/>
		public Nullable<DateTime> SessionStart { get; set; }

		/// <inheritdoc/>
		public Nullable<DateTime> SessionStop { get; set; }

		/// <inheritdoc/>
		public int UserId { get; set; }

		/// <inheritdoc/>
		public string WindowsIdentity { get; set; }

		/// <inheritdoc/>
		public string UserLogin { get; set; }
	}
}
