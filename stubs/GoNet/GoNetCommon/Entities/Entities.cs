// Stands in for the GoNet entities (GoNetCommon.Entities) the export hooks receive: rows of the
// GoNet database, filled by GoNetDB.GetDbEntity from the columns of the same names.
namespace GoNetCommon.Entities
{
    public class Kontrahent
    {
        public int Id { get; set; }
    }

    public class Towar
    {
        public int Id { get; set; }
    }

    public class Zamhead
    {
        public int Id { get; set; }
    }

    /// <summary>Invoice header. Idtypu 2 is a sales invoice.</summary>
    public class Fakhead
    {
        public int Id { get; set; }
        public int Idtypu { get; set; }
        public int Idkorygowanej { get; set; }
        public int Idrodzaj { get; set; }
        public string Numer_str { get; set; }

        /// <summary>Id of the document in the program it was imported from.</summary>
        public int Idzrodla { get; set; }
        /// <summary>Type and version of the program it was imported from.</summary>
        public int Typzrodla { get; set; }
        public string Wersjazrodla { get; set; }

        /// <summary>
        /// The id this document has in the outside program of the given type and version; 0 when
        /// it was imported from another program or version.
        /// </summary>
        public int IdOut(int typprogramu, string wersjazrodla)
        {
            if (Typzrodla != typprogramu)
                return 0;
            if (!string.IsNullOrEmpty(Wersjazrodla) && Wersjazrodla != wersjazrodla)
                return 0;
            return Idzrodla;
        }
    }
}
