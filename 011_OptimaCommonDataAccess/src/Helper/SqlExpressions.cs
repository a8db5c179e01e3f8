using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Helper
{
    public class SqlExpressions
    {
        /// <summary>
        /// It is used to get a sql expression which evaluates value of a column of a integer type as yes (1)/no (0) word
        /// </summary>
        /// <param name="columnName">Name of the integern type column</param>
        /// <returns>Yes/no sql indicator</returns>
        public static string ValueAsYesNo([Localizable(false)] string columnName)
        {
            // Only 0 and 1 are mapped; any other value, including NULL, gives an empty string.
            return "CASE " + columnName + " WHEN 0 THEN " + Resources.YesNoString_No.ToSqlNVarchar() +
                   " WHEN 1 THEN " + Resources.YesNoString_Yes.ToSqlNVarchar() + " ELSE '' END";
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates atrybut (DaT_WartoscDecimal) value taking into account its data type
        /// </summary>
        /// <returns>Atrybut value as atrybut type format</returns>
        public static string SqlAtrybutWartosc()
        {
            // The current thread culture separator is embedded in the SQL, so the same expression
            // text differs between cultures.
            string numberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Format 2 is rendered through Decimal2Varchar and format 4 through
            // AtrybutDateTimeValue; an empty text value stays empty for both, and other formats
            // return the raw text.
            return "CASE DeA_Format " +
                   "WHEN 2 " +
                   "THEN CASE DaT_WartoscTxt WHEN '' THEN '' " +
                   "ELSE cdn.Decimal2Varchar(DaT_WartoscDecimal, '" + numberDecimalSeparator + @"') END " +
                   "WHEN 4 " +
                   "THEN CASE DaT_WartoscTxt WHEN '' THEN '' " +
                   "ELSE CDN.AtrybutDateTimeValue(DaT_WartoscTxt) END " +
                   "ELSE DaT_WartoscTxt " +
                   "END";
        }

        /// <summary>
        /// It is used to get DateAndTime sql representation which would allow to sort column in case insensitive collation.
        /// </summary>
        /// <param name="columnName">Name of the date type column</param>
        /// <returns>SQL DateAndTime expression</returns>
        public static string SqlFormatDateAndTime(string columnName)
        {
            // Style 120 gives "yyyy-mm-dd hh:mi"; characters 12 to 16 are the time, so 2024-03-05
            // 14:07 becomes "2024-03-05   |   14:07", which sorts chronologically as text.
            return
                "Convert(VARCHAR(10), " + columnName + @", 120) + SPACE(3) + '|' + " +
                "SPACE(3) + SUBSTRING(Convert(VARCHAR(16)," + columnName + @", 120),12,5)";
        }

        /// <summary>
        /// It is used to get a DateAndTime value.
        /// </summary>
        /// <param name="dateTime">date</param>
        /// <returns>DateAndTime value</returns>
        public static string FormatDateAndTime(DateTime dateTime)
        {
            // Uses the current culture's short formats, with the same three-space separator as the
            // SQL variant.
            return dateTime.ToShortDateString() + "   |   " + dateTime.ToShortTimeString();
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates document type description
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <returns>Document type description</returns>
        [Localizable(false)]
        public static string SqlDocTypeDescription(string columnName)
        {
            return "cdn.TypDokumentu(" + columnName + ")";
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates ObiegTypDokumentu document type description or
        /// normal document type description.
        /// </summary>
        /// <param name="typeColumnName">Name of the column containing value of document type</param>
        /// <param name="idColumnName">Name of the column containing value of document id</param>
        /// <returns>Document type name or description (obieg definicja name)</returns>
        public static string SqlDocTypeDescription(string typeColumnName, string idColumnName)
        {
            return "cdn.ObdTypDokumentu(" + typeColumnName + ", " + idColumnName + ")";
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates procedure name according to current culture.
        /// </summary>
        /// <param name="procIdColumnName">Name of the procIdColumnName</param>
        /// <returns>procIdColumnName procedure name</returns>
        public static string SqlProcedureName(string procIdColumnName)
        {
            // The procedure id is offset by 5000000 and the UI culture LCID selects the language
            // of the name.
            return
                string.Format(
                    "cdn.OptimaNazwaObiektuEx(5000000+" +
                    @"{0}, 0 , {1})",
                    procIdColumnName,
                    CultureInfo.CurrentUICulture.LCID);
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates kontrahent/bank/urzad akronim
        /// </summary>
        /// <param name="columnTypeName">Name of the column containing type id</param>
        /// <param name="columnIdName">Name of the column containing kontrahent/bank/urzad id</param>
        /// <returns>Kontrahent/bank/urzad akronim</returns>
        public static string PodmiotyViewAkronim(string columnTypeName, string columnIdName)
        {
            return PodmiotyViewGet("Pod_Kod", columnTypeName, columnIdName);
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates kontrahent/bank/urzad name
        /// </summary>
        /// <param name="columnTypeName">Name of the column containing type id</param>
        /// <param name="columnIdName">Name of the column containing kontrahent/bank/urzad id</param>
        /// <returns>Kontrahent/bank/urzad name</returns>
        public static string PodmiotyViewNazwaPelna(string columnTypeName, string columnIdName)
        {
            // If any name part is NULL the whole concatenation is NULL under default SQL Server
            // settings.
            return PodmiotyViewGet("Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3", columnTypeName, columnIdName);
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates kontrahent/bank/urzad expression from PodmiotyView
        /// </summary>
        /// <param name="expression">Name of the expression</param>
        /// <param name="typeName">Name of the column or expression containing podmiot type id</param>
        /// <param name="idName">Name of the column or expression containing podmiot id</param>
        /// <returns>Kontrahent/bank/urzad expression</returns>
        [Localizable(false)]
        public static string PodmiotyViewGet(string expression, string typeName, string idName)
        {
            // TOP 1 keeps the subquery scalar when several PodmiotyView rows share type and id; no
            // match yields NULL.
            return "(SELECT TOP 1 " + expression + " FROM CDN.PodmiotyView" + 
                " WHERE Pod_PodmiotTyp = " + typeName + " AND Pod_PodId = " + idName + ")";
        }

        /// <summary>
        /// It is used to get a sql expression which evaluates kontrahent/bank/urzad name
        /// </summary>
        /// <returns>Kontrahent/bank/urzad name</returns>
        public static string PodmiotyViewNazwaPelna()
        {
            return "Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3";
        }
    }
}
