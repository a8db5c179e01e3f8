/*
 * Checks how DevExFilterConverter.GetWhereClauseWithFieldTypes writes an equality filter on a
 * decimal column from the typed text and the current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Data.Filtering;
using Optima.Common.View.WinForms;
using Xunit;

namespace Optima.Tests.WinForms.Filters
{
    /// <summary>
    /// A value typed into a numeric column's filter (grids, tree lists) becomes a decimal CONVERT in the WHERE clause.
    /// </summary>
    public class DevExFilterConverterTests
    {
        private static string WhereForAmount(string typed, string culture)
        {
            // The culture is changed only for the call and restored in finally, so a failing
            // conversion cannot leave the thread in another culture.
            var saved = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo(culture);
                return DevExFilterConverter.GetWhereClauseWithFieldTypes(new BinaryOperator("Kwota", typed),
                    new Dictionary<string, Type> { { "Kwota", typeof(decimal) } });
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void CommaDecimalInACultureGroupingWithPointsKeepsTheFraction()
        {
            // In de-DE the comma is the decimal separator, so 1,5 reads as one and a half. The
            // literal uses a point, and scale 1 matches its one fraction digit.
            Assert.Equal("Kwota = CONVERT(DECIMAL(38, 1), '1.5')", WhereForAmount("1,5", "de-DE"));
        }

        [Fact]
        public void ValueInExponentFormIsWrittenOutAsAPlainNumber()
        {
            // 1.5E3 is 1.5 × 1000 = 1500, written without the exponent. The scale is 0 because no
            // fraction digits remain.
            Assert.Equal("Kwota = CONVERT(DECIMAL(38, 0), '1500')", WhereForAmount("1.5E3", "en-US"));
        }
    }
}
