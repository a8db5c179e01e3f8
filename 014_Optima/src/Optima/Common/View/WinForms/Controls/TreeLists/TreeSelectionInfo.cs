namespace Optima.Common.View.Common
{
    /// <summary>
    /// Saved check state of a tree list: the keys checked one by one, the keys whose whole subtree
    /// is checked, and whether the check marks are inverted (listed keys are the unchecked ones).
    /// </summary>
    public class TreeSelectionInfo
    {
        public static readonly TreeSelectionInfo Empty = new TreeSelectionInfo(new object[0], new object[0], false);

        public TreeSelectionInfo(object[] selectedSingleKeys, object[] selectedParentKeys, bool invertedMode)
        {
            SelectedSingleKeys = selectedSingleKeys ?? new object[0];
            SelectedParentKeys = selectedParentKeys ?? new object[0];
            InvertedMode = invertedMode;
        }

        public object[] SelectedSingleKeys { get; private set; }

        public object[] SelectedParentKeys { get; private set; }

        public bool InvertedMode { get; private set; }
    }
}
