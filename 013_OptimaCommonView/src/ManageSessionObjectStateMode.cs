namespace Optima.Common.View
{
    public enum ManageSessionObjectStateMode
    {
        /// <summary>
        /// How the view tracks the state of session objects.
        /// </summary>
        None,
        TrackDirty,
        TrackState,
        Lists // what a list form (014 OpListForm) always reports
    }
}
