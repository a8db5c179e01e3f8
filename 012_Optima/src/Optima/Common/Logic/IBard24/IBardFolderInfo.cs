using System;

namespace Optima.Common.Logic.IBard24
{
    /// <summary>
    /// Struktura z informacjami o folderze z iBard
    /// </summary>
    public struct IBardFolderInfo
    {
        /// <summary>
        /// Czy jest to folder główny
        /// </summary>
        public bool IsRoot;
        /// <summary>
        /// Id folderu w iBard'zie
        /// </summary>
        public Int64 Id { get; set; }
        /// <summary>
        /// Ścieżka do folderu w iBard'zie
        /// </summary>
        public String Path { get; set; }
        /// <summary>
        /// Atrybuty folderu
        /// </summary>
        public System.IO.FileAttributes Attributes { get; set; }
        /// <summary>
        /// Data utworzenia folderu
        /// </summary>
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Czy folder może modyfikować pliki
        /// </summary>
        public bool HasWritePrivilege { get; set; }
        /// <summary>
        /// Czy folder przechowuje wersje plików
        /// </summary>
        public bool IsVersioned { get; set; }
        /// <summary>
        /// Czy dokumenty we foderze są przechowywane zaszyfrowane
        /// </summary>
        public bool Encryption { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="isRoot"></param>
        /// <param name="id"></param>
        /// <param name="path"></param>
        /// <param name="attributes"></param>
        /// <param name="creationTime"></param>
        /// <param name="hasWritePrivilege"></param>
        /// <param name="isVersioned"></param>
        /// <param name="encryption"></param>
        public IBardFolderInfo(bool isRoot, Int64 id, String path, System.IO.FileAttributes attributes, DateTime creationTime,
                               bool hasWritePrivilege, bool isVersioned, bool encryption)
            : this()
        {
            // Calling this() first zeroes every field, so the auto-properties can be assigned from
            // a struct constructor; removing it breaks compilation under C# 7.3.
            IsRoot = isRoot;
            // Every value is copied as given: nothing here checks that the id is positive or that
            // the path is not empty.
            Id = id;
            // A default-constructed instance, as FolderInfo returns on failure, has a null Path,
            // Id 0 and IsRoot false, and callers treat that as "no folder".
            Path = path;
            Attributes = attributes;
            CreationTime = creationTime;
            HasWritePrivilege = hasWritePrivilege;
            IsVersioned = isVersioned;
            Encryption = encryption;
        }
    }
}
