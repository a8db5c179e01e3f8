using System;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.sPrint.Base.Document;
using System.Reflection;

namespace Optima.Common.Logic.Wydruki.Web.sPrint.Extensions
{
    public static class SPrintDocumentParameterExtensions
    {
        /// <summary>
        /// Resolved once, when the class is initialised. The lookup is made on DocumentParameter,
        /// so the same FieldInfo reads the value from an instance of any subclass. If no non-public
        /// instance field named Value exists, GetField returns null and every
        /// ToSPrintDocumentParameter call throws.
        /// </summary>
        private static readonly FieldInfo _documentParameterValueFieldInfo = typeof(DocumentParameter).GetField("Value", BindingFlags.Instance | BindingFlags.NonPublic);
        
        /// <summary>
        /// ParameterValue is unboxed with an explicit nullable or array cast, so it must hold
        /// exactly the declared type or null. A boxed int 5 tagged Double throws
        /// InvalidCastException instead of becoming 5.0, while null yields a parameter with a null
        /// value.
        /// </summary>
        public static DocumentParameter ToDocumentParameter(this SPrintDocumentParameter sPrintDocumentParameter)
        {
            switch (sPrintDocumentParameter.ParameterType)
            {
                case SPrintDocumentParameterType.Bool:
                    return new BoolParameter(
                        sPrintDocumentParameter.ParameterName,
                        (bool?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.Double:
                    return new DoubleParameter(
                        sPrintDocumentParameter.ParameterName,
                        (double?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.Guid:
                    return new GuidParameter(
                        sPrintDocumentParameter.ParameterName,
                        (Guid?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.Int:
                    return new IntParameter(
                        sPrintDocumentParameter.ParameterName,
                        (int?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.String:
                    return new StringParameter(
                        sPrintDocumentParameter.ParameterName,
                        (string)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);
                
                case SPrintDocumentParameterType.DateTime:
                    return new DateTimeParameter(
                        sPrintDocumentParameter.ParameterName,
                        (DateTime?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.TimeSpan:
                    return new TimeSpanParameter(
                        sPrintDocumentParameter.ParameterName,
                        (TimeSpan?)sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.ArrayBool:
                    return new ArrayBooleanParameter(
                        sPrintDocumentParameter.ParameterName,
                        (bool[])sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.ArrayDouble:
                    return new ArrayDoubleParameter(
                        sPrintDocumentParameter.ParameterName,
                        (double[])sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.ArrayInt:
                    return new ArrayIntParameter(
                        sPrintDocumentParameter.ParameterName,
                        (int[])sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.ArrayString:
                    return new ArrayStringParameter(
                        sPrintDocumentParameter.ParameterName,
                        (string[])sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                case SPrintDocumentParameterType.ArrayDateTime:
                    return new ArrayDateTimeParameter(
                        sPrintDocumentParameter.ParameterName,
                        (DateTime[])sPrintDocumentParameter.ParameterValue,
                        sPrintDocumentParameter.ReadOnly,
                        sPrintDocumentParameter.AllowsNulls);

                default:
                    // Any type outside the twelve cases throws, and the reported parameter name is
                    // 'ParameterType', the last identifier of the nameof expression.
                    throw new ArgumentOutOfRangeException(nameof(sPrintDocumentParameter.ParameterType));
            }
        }

        public static SPrintDocumentParameter ToSPrintDocumentParameter(this DocumentParameter documentParameter)
        {
            return new SPrintDocumentParameter
            {
                ParameterName = documentParameter.Name,
                ParameterValue = _documentParameterValueFieldInfo.GetValue(documentParameter),
                ParameterType = documentParameter.Type.ToSPrintDocumentParameterType(),
                ReadOnly = documentParameter.IsReadonly,
                AllowsNulls = documentParameter.AllowNull
            };
        }
    }
}
