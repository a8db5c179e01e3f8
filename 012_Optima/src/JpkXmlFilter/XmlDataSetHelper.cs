/*
 * Loads XML from a file or a stream into a DataSet and can return a copy without named tables. All
 * three loaders read with the same reader settings and throw when the XML yields no tables. The
 * filtered loaders pass the result through FilterTables.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace JpkXmlFilter
{
    internal class XmlDataSetHelper
    {
        /// <summary>Zwraca kopię DataSet bez wskazanych tabel</summary>
        public static DataSet FilterTables(DataSet dataSet, List<string> tableNamesToRemove)
        {
            // Tables are matched by exact, case-sensitive TableName. Each kept table is copied
            // with its rows, and only tables are carried over, not the source's relations.
            DataSet newDataSet = new DataSet();
            foreach (DataTable table in dataSet.Tables)
            {
                if (!tableNamesToRemove.Contains(table.TableName))
                {
                    newDataSet.Tables.Add(table.Copy());
                }
            }
            return newDataSet;
        }

        private static XmlReaderSettings SafeReaderSettings()
        {
            // DTDs are skipped and no resolver is set, so external resources named in the document
            // are not fetched.
            return new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        }

        /// <summary>Wczytuje plik XML do DataSet</summary>
        public static DataSet LoadXmlFile(string filePath)
        {
            // A missing path becomes FileNotFoundException before any reader is created.
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Plik XML nie istnieje: {filePath}");

            var dataSet = new DataSet();
            using (var reader = XmlReader.Create(filePath, SafeReaderSettings()))
                dataSet.ReadXml(reader);

            if (dataSet.Tables.Count == 0)
                throw new Exception("Nie znaleziono danych w pliku XML.");

            return dataSet;
        }

        /// <summary>Wczytuje plik XML do DataSet bez wskazanych tabel</summary>
        public static DataSet LoadXmlFileFiltered(string filePath, List<string> tableNamesToRemove)
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Plik XML nie istnieje: {filePath}");

            var dataSet = new DataSet();
            using (var reader = XmlReader.Create(filePath, SafeReaderSettings()))
                dataSet.ReadXml(reader);

            if (dataSet.Tables.Count == 0)
                throw new Exception("Nie znaleziono danych w pliku XML.");

            return FilterTables(dataSet, tableNamesToRemove);
        }

        public static DataSet LoadXmlStream(Stream file, List<string> tableNamesToRemove)
        {
            var dataSet = new DataSet();
            // Disposing the reader leaves the caller's stream open, because CloseInput keeps its
            // default of false; the caller still owns file.
            using (var reader = XmlReader.Create(file, SafeReaderSettings()))
                dataSet.ReadXml(reader);

            if (dataSet.Tables.Count == 0)
                throw new Exception("Nie znaleziono danych w pliku XML.");

            return FilterTables(dataSet, tableNamesToRemove);
        }
    }
}
