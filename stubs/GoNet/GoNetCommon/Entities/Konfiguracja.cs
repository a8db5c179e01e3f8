// Stands in for GoNet's import and export configuration records (GoNetCommon.Entities).
using System.Collections.Generic;

namespace GoNetCommon.Entities
{
    /// <summary>How GoNet reaches the outside program's data: its ODBC alias, type and version.</summary>
    public class Konfimport
    {
        public string Serwer { get; set; }
        public string Sciezka { get; set; }
        public int Typprogramu { get; set; }
        public string Wersjazrodla { get; set; }
    }

    /// <summary>Where the export goes: program path, database name, login and named parameters.</summary>
    public class Ekspkonf
    {
        public string Serwer { get; set; }
        public string Sciezka { get; set; }
        public string Login { get; set; }
        public Dictionary<string, string> Parametry { get; } = new Dictionary<string, string>();

        public string GetParam(string name, string defaultValue) =>
            Parametry.TryGetValue(name, out var value) ? value : defaultValue;
    }
}
