/*
 * COM-visible parameter description held only in primitive types: strings for type, name, prompt,
 * format and value, Int32 flags, and Double bounds, so the value itself crosses as text.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    [ComVisible(true)]
    [Guid("E1B780F2-9D25-4788-83E9-29F33B018CA8")]
    public interface IParametrDyn
    {
        String Typ { get; set; }
        String Nazwa { get; set; }
        String Prompt { get; set; }
        String Format { get; set; }
        String Wartosc { get; set; }
        /// <summary>
        /// The lookup result comes twice, as an Int32 id and as a string code.
        /// </summary>
        Int32 WartoscLookupID { get; set; }
        String WartoscLookupKod { get; set; }
        String LookupProc { get; set; }
        String LookupProcPar { get; set; }
        Int32 Hide { get; set; }
        Int32 Disable { get; set; }
        Int32 Upper { get; set; }
        /// <summary>
        /// Each Double bound, Min, Max and Step, sits beside an Int32 named with the same stem plus
        /// Set.
        /// </summary>
        Int32 MinSet { get; set; }
        Double Min { get; set; }
        Int32 MaxSet { get; set; }
        Double Max { get; set; }
        Int32 StepSet { get; set; }
        Double Step { get; set; }
        String Msg { get; set; }
        String Tip { get; set; }
    }
}
