/*
 * Translates ADO column types into value types of the dynamic parameters language through one
 * static lookup table and an extension method on DataTypeEnum. The table is built once, when the
 * class is first used, and is only read afterwards. The extension method is a direct indexed
 * lookup with no fallback value.
 */
using System.Collections.Generic;
using ADODB;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
    public static class DataTypeEnumExtensions
    {
        // mapowanie z typu ADODB.DataTypeEnum na odpowiedni typ DynamicParametersLanguage.DynamicVariableValueType
        private static readonly Dictionary<DataTypeEnum, DynamicVariableValueType> adodbTypes2dnmVarTypes = new Dictionary<DataTypeEnum, DynamicVariableValueType>
                               {
                                   { DataTypeEnum.adArray, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adBigInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adBinary, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adBoolean, DynamicVariableValueType.Logical },
                                   { DataTypeEnum.adBSTR, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adChapter, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adChar, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adCurrency, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adDate, DynamicVariableValueType.Date },
                                   { DataTypeEnum.adDBDate, DynamicVariableValueType.Date },
                                   { DataTypeEnum.adDBTime, DynamicVariableValueType.Date },
                                   { DataTypeEnum.adDBTimeStamp, DynamicVariableValueType.Date },
                                   { DataTypeEnum.adDecimal, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adDouble, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adEmpty, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adError, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adFileTime, DynamicVariableValueType.Date },
                                   { DataTypeEnum.adGUID, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adIDispatch, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adInteger, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adIUnknown, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adLongVarBinary, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adLongVarChar, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adLongVarWChar, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adNumeric, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adPropVariant, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adSingle, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adSmallInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adTinyInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adUnsignedBigInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adUnsignedInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adUnsignedSmallInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adUnsignedTinyInt, DynamicVariableValueType.Integer },
                                   { DataTypeEnum.adUserDefined, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adVarBinary, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adVarChar, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adVariant, DynamicVariableValueType.Undefined },
                                   { DataTypeEnum.adVarNumeric, DynamicVariableValueType.Number },
                                   { DataTypeEnum.adVarWChar, DynamicVariableValueType.Text },
                                   { DataTypeEnum.adWChar, DynamicVariableValueType.Text }
                               };

        /// <summary>
        /// Returns the table entry for the type, so adVarWChar yields Text and adCurrency yields
        /// Number. A DataTypeEnum value that has no entry makes the Dictionary indexer throw
        /// KeyNotFoundException rather than return Undefined, so callers that may meet an unlisted
        /// type must check for it or catch the exception.
        /// </summary>
        public static DynamicVariableValueType ToDynamicVariableValueType(this DataTypeEnum dataType)
        {
            return adodbTypes2dnmVarTypes[dataType];
        }
    }
}
