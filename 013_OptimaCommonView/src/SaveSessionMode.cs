namespace Optima.Common.View
{
    public enum SaveSessionMode
    {
        /// <summary>
        /// When the session is saved.
        /// </summary>
        Normal,
        Never,
        OnClose
    }
}
