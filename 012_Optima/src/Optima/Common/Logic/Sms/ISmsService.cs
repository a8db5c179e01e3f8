/*
 * Sends one IOptimaSms with a sensitive-data flag, or a batch of messages from the database.
 */
using FenleTro;

namespace Optima.Common.Logic.Sms
{
    public interface ISmsService
    {
        bool SendMessage(IOptimaSms optimaSms, bool sensitiveData);
        bool SendMessagesFromDB(object[] messagesToSend);
    }
}
