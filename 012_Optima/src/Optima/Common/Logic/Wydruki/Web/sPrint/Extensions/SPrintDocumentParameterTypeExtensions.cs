using System;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.sPrint.Base.Document;

namespace Optima.Common.Logic.Wydruki.Web.sPrint.Extensions
{
    public static class SPrintDocumentParameterTypeExtensions
    {
        public static SPrintDocumentParameterType ToSPrintDocumentParameterType(this ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.String:
                    return SPrintDocumentParameterType.String;
                case ParameterType.Int:
                    return SPrintDocumentParameterType.Int;
                case ParameterType.Double:
                    return SPrintDocumentParameterType.Double;
                case ParameterType.Bool:
                    return SPrintDocumentParameterType.Bool;
                case ParameterType.DateTime:
                    return SPrintDocumentParameterType.DateTime;
                case ParameterType.ArrayString:
                    return SPrintDocumentParameterType.ArrayString;
                case ParameterType.ArrayInt:
                    return SPrintDocumentParameterType.ArrayInt;
                case ParameterType.ArrayDouble:
                    return SPrintDocumentParameterType.ArrayDouble;
                case ParameterType.ArrayBool:
                    return SPrintDocumentParameterType.ArrayBool;
                case ParameterType.ArrayDateTime:
                    return SPrintDocumentParameterType.ArrayDateTime;
                case ParameterType.Guid:
                    return SPrintDocumentParameterType.Guid;
                case ParameterType.TimeSpan:
                    return SPrintDocumentParameterType.TimeSpan;
                default:
                    // Any ParameterType outside the twelve listed, including an undefined numeric
                    // value, throws an InvalidOperationException with no message, which stops
                    // ToSPrintDocumentParameter for that parameter.
                    throw new InvalidOperationException();
            }
        }
    }
}
