namespace Optima.Common.View.Common
{
  /// <summary>
  /// Starts and stops the thread that sends and receives mail; msg is passed when stopping.
  /// </summary>
  public interface IStartStopMailThread
  {
    /// <summary>
    /// Metoda służy do uruchomienia wątka odbierającego/wysyłającego wiadomości
    /// </summary>
    void Start_MailSenderReciverThread();

    /// <summary>
    /// Metoda służy do zatrzymania wątka odbierającego/wysyłającego wiadomości
    /// </summary>
    void Stop_MailSenderReciverThread(string msg);
	}
}
