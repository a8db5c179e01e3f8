/*
 * COM-visible lookup object with string Code, ID and three string parameters; Select takes a code
 * and an ID and returns an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    [ComVisible(true)]
    [Guid("DB3188B5-8E96-4cb4-BBF2-ED224FECD5DF")]
    public interface ICOMLookupObj
    {
        string Code { get; set; }
        /// <summary>
        /// ID is a string here, while IParametrDyn.WartoscLookupID is an Int32.
        /// </summary>
        string ID { get; set; }
        string Par1 { get; set; }
        string Par2 { get; set; }
        string Par3 { get; set; }

        int Select(String _code, String _ID);
    }
}
