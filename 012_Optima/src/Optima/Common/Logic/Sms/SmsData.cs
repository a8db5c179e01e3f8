/*
 * Holds one outgoing SMS: target number, text, a local id and a flag for sensitive data, all set
 * together by the constructor.
 */
namespace Optima.Common.Logic.Sms
{
    public struct SmsData
    {
        public string PhoneNumber;
        public string MessageText;
        public int LocalId;
        public bool SensitiveData;

        public SmsData(string phoneNumber, string messageText, int localId, bool sensitiveData)
        {
            PhoneNumber = phoneNumber;
            MessageText = messageText;
            LocalId = localId;
            SensitiveData = sensitiveData;
        }
    }
}
