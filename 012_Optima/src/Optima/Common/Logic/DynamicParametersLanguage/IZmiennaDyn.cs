/*
 * COM-visible variable as a name and value pair, both strings, so any typed value crosses as text.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    [ComVisible(true)]
    [Guid("50AA63E9-8541-4d3c-AF01-682957FBA482")]
    public interface IZmiennaDyn
    {
        String Nazwa { get; set; }
        String Wartosc { get; set; }
    }
}
