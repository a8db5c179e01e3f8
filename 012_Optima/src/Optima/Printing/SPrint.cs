// Optima.Printing.sPrint.Base: the engine-neutral side of the sPrint printouts of the web printing
// engine (the Optima.Printing library is not in this repository). Written from the callers in
// Wydruki/Web/sPrint.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Optima.Printing.sPrint.Base.Document
{
    /// <summary>Typy parametrów dokumentu sPrint (jak ParameterType silnika sPrint).</summary>
    public enum SPrintDocumentParameterType
    {
        String,
        Int,
        Double,
        Bool,
        DateTime,
        ArrayString,
        ArrayInt,
        ArrayDouble,
        ArrayBool,
        ArrayDateTime,
        Guid,
        TimeSpan
    }

    /// <summary>Parametr dokumentu sPrint: nazwa, wartość (typ wg ParameterType) i ograniczenia.</summary>
    public class SPrintDocumentParameter
    {
        public string ParameterName { get; set; }
        public object ParameterValue { get; set; }
        public SPrintDocumentParameterType ParameterType { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowsNulls { get; set; }
    }
}

namespace Optima.Printing.sPrint.Base
{
    using Optima.Printing.sPrint.Base.Document;

    /// <summary>Źródło parametrów i zapytania SQL dokumentu sPrint.</summary>
    public interface ISPrintDataProvider
    {
        Task<IEnumerable<SPrintDocumentParameter>> GetParameters();
        Task<string> GetSqlQuery();
    }
}

namespace Optima.Printing.Abstractions.Services
{
    /// <summary>Rozpakowuje definicję wydruku zapisaną w bazie w postaci skompresowanej.</summary>
    public interface IPrintDecompressor
    {
        byte[] Decompress(byte[] data);
    }
}
