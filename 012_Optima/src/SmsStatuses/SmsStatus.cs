namespace SmsStatuses
{
    /// <summary>
    /// Status wiadomosci nadany przez serwis SMS (SmsMessage.Status). Numeracji serwisu nie ma w pierwszym commicie:
    /// wartosci ida po kolei.
    /// </summary>
    public enum SmsStatus
    {
        Waiting = 0,
        SentToServer = 1,
        NotSentToServer = 2,
        InvalidPhoneNumber = 3,
        LimitExhausted = 4,
        SenderNameNotAssigned = 5,
        SenderNotRecognized = 6,
        Delivered = 7,
        NotDelivered = 8,
        SendingError = 9
    }
}
