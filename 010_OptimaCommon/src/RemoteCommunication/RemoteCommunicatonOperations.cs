using log4net;

namespace Optima.Common.RemoteCommunication
{
	/// <summary>
	/// Stands in for the session that takes the operator's commands sent from outside the program (remote
	/// communication). No such command channel is known to this code, so no session is opened.
	/// </summary>
	public class RemoteCommunicatonOperations
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(RemoteCommunicatonOperations));

		private readonly ConfigAccess configAccess;

		public RemoteCommunicatonOperations(ConfigAccess configAccess)
		{
			this.configAccess = configAccess;
		}

		public void CreateSessionForUserCommands()
		{
			log.Info("Remote command session: no command channel, none opened");
		}
	}
}
