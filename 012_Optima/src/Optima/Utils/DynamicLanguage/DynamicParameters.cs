// Optima.Utils.DynamicLanguage.DynamicParameters: the value types of the ERP's newer dynamic language library (Optima.Utils,
// in no part) that DynamicParameterStorage/RegistryParameterHandler.cs reads and writes.
namespace Optima.Utils.DynamicLanguage.DynamicParameters
{
    /// <summary>
    /// Wartość złożona parametru: identyfikator pozycji i jej kod (w rejestrze "id|kod").
    /// </summary>
    public class ComplexValue
    {
        public ComplexValue(int id, string code)
        {
            Id = id;
            Code = code;
        }

        public int Id { get; }

        public string Code { get; }
    }

    /// <summary>
    /// Lista wyboru parametru: moduł (albo "*COM*"), procedura listy i jej trzy parametry.
    /// </summary>
    public class DynamicParameterLookupData
    {
        public string ProcDll { get; set; }

        public string ProcName { get; set; }

        public string Parameter1 { get; set; }

        public string Parameter2 { get; set; }

        public string Parameter3 { get; set; }
    }
}
