namespace Optima.Common.ComEvents
{
	/// <summary>
	/// The sink OptimaAccess hands to Application.AdviseLogoutEventSink: the core calls ILogoutEvent.OnLogoutEvent,
	/// which raises Logout.
	/// </summary>
	internal class LogoutEventSink : LogoutEventHerlper
	{
	}
}
