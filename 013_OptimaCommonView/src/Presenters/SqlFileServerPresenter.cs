using System;
using System.Collections.Generic;
using System.IO;
using ADODB;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Przeglądanie dysków, katalogów i plików serwera SQL (014 SqlFileServerDialog: wybór pliku kopii bezpieczeństwa,
    /// gdy serwer nie jest lokalny) przez połączenie ADO dialogu: dyski z xp_fixeddrives, zawartość katalogu z
    /// xp_cmdshell 'dir' (AllBaseSheet otwiera dialog wewnątrz XpCmdShellUnlocker).
    /// </summary>
    public class SqlFileServerPresenter : Presenter<ISqlFileServerDialog>
    {
        // Filters of the file list; the dialog starts on index 1 (backup files).
        private static readonly string[] fileFilters = { "*.*", "*.bak" };

        public SqlFileServerPresenter(ISqlFileServerDialog view)
            : base(view)
        {
        }

        public Connection Connection { get; set; }

        public string ServerName
        {
            get
            {
                Recordset rs = Execute("SELECT @@SERVERNAME");
                return rs.EOF ? string.Empty : Convert.ToString(rs.Fields[0].Value);
            }
        }

        public string[] GetFileFilterDataSource()
        {
            return fileFilters;
        }

        public string[] GetLogicalDrives()
        {
            var drives = new List<string>();
            Recordset rs = Execute("EXEC master..xp_fixeddrives");
            for (; !rs.EOF; rs.MoveNext())
                drives.Add(Convert.ToString(rs.Fields[0].Value) + @":\");
            return drives.ToArray();
        }

        public string[] GetDirectories(string path)
        {
            return Dir(path, "/ad", null);
        }

        /// <summary>
        /// Pliki katalogu według filtra wybranego w dialogu (bez wybranego: wszystkie).
        /// </summary>
        public string[] GetFiles(string path)
        {
            int index = View.FileFilterIndex;
            return Dir(path, "/a-d", index >= 0 && index < fileFilters.Length ? fileFilters[index] : fileFilters[0]);
        }

        /// <summary>
        /// Nazwa pliku lub katalogu ze ścieżki; dysk (C:\) pozostaje sobą.
        /// </summary>
        public string FileName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            string name = Path.GetFileName(path.TrimEnd('\\'));
            return string.IsNullOrEmpty(name) || name.EndsWith(":") ? path : name;
        }

        public DirectoryItemClass[] ToDirectoryItemClass(string[] paths, DirectoryItemClass.ItemTypeEnum itemType)
        {
            var items = new DirectoryItemClass[paths.Length];
            for (int i = 0; i < paths.Length; i++)
                items[i] = new DirectoryItemClass(paths[i], itemType);
            return items;
        }

        // Full paths of the entries 'dir /b' lists in the folder on the server; the folder is passed as a parameter.
        private string[] Dir(string path, string attributes, string filter)
        {
            var command = new Command { ActiveConnection = Connection, CommandType = CommandTypeEnum.adCmdText };
            command.CommandText = "DECLARE @cmd VARCHAR(8000) = 'dir /b " + attributes + " \"' + ? + '\"'; EXEC master..xp_cmdshell @cmd";
            string folder = path.EndsWith(@"\") ? path : path + @"\";
            object parameters = new object[] { filter == null ? folder : folder + filter };
            object affected;
            Recordset rs = command.Execute(out affected, ref parameters);

            var entries = new List<string>();
            for (; !rs.EOF; rs.MoveNext())
            {
                // xp_cmdshell ends its output with NULL; an empty folder gives 'File Not Found'.
                string line = rs.Fields[0].Value as string;
                if (!string.IsNullOrEmpty(line) && !line.Equals("File Not Found", StringComparison.OrdinalIgnoreCase))
                    entries.Add(Path.Combine(folder, line));
            }
            return entries.ToArray();
        }

        private Recordset Execute(string sql)
        {
            object affected;
            return Connection.Execute(sql, out affected, (int)CommandTypeEnum.adCmdText);
        }
    }

    /// <summary>
    /// Węzeł drzewa dialogu plików serwera SQL: katalog albo plik o pełnej ścieżce.
    /// </summary>
    public class DirectoryItemClass
    {
        public enum ItemTypeEnum
        {
            Directory,
            File
        }

        public DirectoryItemClass(string fullFileName, ItemTypeEnum itemType)
        {
            FullFileName = fullFileName;
            ItemType = itemType;
        }

        public string FullFileName { get; private set; }

        public ItemTypeEnum ItemType { get; private set; }

        /// <summary>
        /// Nazwa do wyświetlenia: nazwa pliku/katalogu, a dla dysku cała ścieżka.
        /// </summary>
        public string GetFileNameOrPath()
        {
            string name = Path.GetFileName(FullFileName.TrimEnd('\\'));
            return string.IsNullOrEmpty(name) || name.EndsWith(":") ? FullFileName : name;
        }
    }
}
