/*
 * Contract for a session holder whose session value can be renewed when asked.
 */
namespace IBARDConnector.Authentication
{
	public interface IAuthenticator<out T>
	{
		T Session { get; }
		void RenewSession();
	}
}
