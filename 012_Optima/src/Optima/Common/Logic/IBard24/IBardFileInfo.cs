using System;

namespace Optima.Common.Logic.IBard24
{
    /// <summary>
    /// Struktura z informacjami o pliku z iBard
    /// </summary>
    public struct IBardFileInfo
    {
        /// <summary>
        /// Id pliku w iBard'zie
        /// </summary>
        public Int64 Id { get; set; }
        /// <summary>
        /// Ścieżka do pliku w iBard'zie
        /// </summary>
        public String Path { get; set; }
        /// <summary>
        /// Wielkość pliku (bajty)
        /// </summary>
        public Int64 Size { get; set; }
        /// <summary>
        /// Atrybuty pliku
        /// </summary>
        public System.IO.FileAttributes Attributes { get; set; }
        /// <summary>
        /// Data utworzenia pliku
        /// </summary>
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Data modyfikacji pliku
        /// </summary>
        public DateTime ModificationTime { get; set; }
        /// <summary>
        /// Czy plik jest w wersjonowany
        /// </summary>
        public bool IsVersioned { get; set; }
        /// <summary>
        /// Czy plik jest uszkodzony
        /// </summary>
        public bool IsDamaged { get; set; }
        /// <summary>
        /// Czy plik jest zaszyfrowany
        /// </summary>
        public bool Encryption { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="path"></param>
        /// <param name="size"></param>
        /// <param name="attributes"></param>
        /// <param name="creationTime"></param>
        /// <param name="modificationTime"></param>
        /// <param name="isVersioned"></param>
        /// <param name="isDamaged"></param>
        /// <param name="encryption"></param>
        public IBardFileInfo(Int64 id, String path, Int64 size, System.IO.FileAttributes attributes, DateTime creationTime, DateTime modificationTime,
                             bool isVersioned, bool isDamaged, bool encryption)
            : this()
        {
            // This(), called first, zeroes the struct so the property setters may run; the values
            // are copied without checks, so Size may be 0 and Path may be null.
            Id = id;
            Path = path;
            Size = size;
            Attributes = attributes;
            CreationTime = creationTime;
            // ModificationTime is kept apart from CreationTime, and nothing here requires it to be
            // later.
            ModificationTime = modificationTime;
            IsVersioned = isVersioned;
            IsDamaged = isDamaged;
            Encryption = encryption;
        }
    }
}
