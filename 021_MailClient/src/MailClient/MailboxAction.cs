namespace MailClient
{
    /// <summary>
    /// Specifies action what to do with mailbox.
    /// </summary>
    public enum MailboxAction
    {
        /// <summary>
        /// No action.
        /// </summary>
        None = 0,

        /// <summary>
        /// Changes mailbox name.
        /// </summary>
        ChangedName = 1,

        /// <summary>
        /// Changes mailbox UID.
        /// </summary>
        ChangedUid = 2,

        /// <summary>
        /// Deletes mailbox.
        /// </summary>
        Deleted = 3,
    }
}
