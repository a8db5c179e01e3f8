using System.Diagnostics;
using static Optima.Common.Logic.IBard24.IBard24Path;

namespace Optima.Common.Logic.IBard24
{
    /// <summary>
    /// Klasa informacji elemencie ścieżki w iBard'zie
    /// </summary>
    [DebuggerDisplay("Id = {ID} FullPath = {FullPath} Description = {Description}")]
    public class IBard24ItemInfo
    {
        /// <summary>
        /// A public field, unlike the others, so it can be changed after construction.
        /// </summary>
        public bool IsRoot;
        public string FullPath { get; set; }
        public string Description { get; }
        public IBard24ItemType Type { get; set; }
        public bool NeedToReadChildren { get; set; }
        public int Depth { get; }
        public long ID { get; }
        public long ParentID { get; }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="isRoot">Czy jest to element najwyżej</param>
        /// <param name="id">Id elementu</param>
        /// <param name="parentID">Id elementu rodzica</param>
        /// <param name="depth">Głębokość elenmentu od roota</param>
        /// <param name="type">Typ elementu</param>
        /// <param name="fullPath">Pełna ścieżka w iBard'zie</param>
        /// <param name="needToReadChildren">Czy należy odczytac childreny</param>
        public IBard24ItemInfo(bool isRoot, long id, long parentID, int depth, IBard24ItemType type, string fullPath, bool needToReadChildren)
        {
            IsRoot = isRoot;
            ID = id;
            ParentID = parentID;
            Depth = depth;
            Type = type;
            FullPath = fullPath;
            // The root shows its whole path; other items show only the last path segment.
            Description = type == IBard24ItemType.Root ? fullPath : FileName(fullPath);
            NeedToReadChildren = needToReadChildren;
        }
    }
}
