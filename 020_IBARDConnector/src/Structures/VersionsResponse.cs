using System;
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    /// <summary>
    /// Klasa, przechowująca odpowiedź na zapytanie o wersje pliku
    /// </summary>
    public class VersionsResponse
    {
        /// <summary>
        /// Lista wszystkich wersji pliku
        /// </summary>
        [DeserializeAs(Name = "versions")]
        public List<Version> Versions { get; set; }

        /// <summary>
        /// Flaga informuje czy plik jest wersjonowany.
        /// </summary>
        [DeserializeAs(Name = "versioned")]
        public bool Versioned { get; set; }
    }

    /// <summary>
    /// Klasa, przechowująca informacje na temat wersji pliku.
    /// </summary>
    public class Version
    {
        /// <summary>
        /// Identyfikator wersji pliku
        /// </summary>
        [DeserializeAs(Name = "id")]
        public long Id { get; set; }

        /// <summary>
        /// Rozmiar pliku w bajtach
        /// </summary>
        [DeserializeAs(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Hash wersji pliku
        /// </summary>
        [DeserializeAs(Name = "versionHash")]
        public string VersionHash { get; set; }

        /// <summary>
        /// Data dodania wersji.
        /// </summary>
        [DeserializeAs(Name = "addDate")]
        public DateTime AddDate { get; set; }

        /// <summary>
        /// Data ostatniej modyfikacji pliku.
        /// </summary>
        [DeserializeAs(Name = "lastModDate")]
        public DateTime LastModDate { get; set; }
    }
}
