namespace Optima.Common.View
{
    public enum SaveSessionMode
    {
        /// <summary>
        /// When the session is saved.
        /// </summary>
        Normal,
        Never,
        OnClose,
        // the names the 014 forms use
        DoNotSave = Never,
        None = Never
    }
}
