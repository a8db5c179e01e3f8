/*
 * Checks that a stored symbolic filter on a varchar column comes out of DevExFilterParser as
 * criteria text that CriteriaOperator.Parse reads back into a single equality, with the apostrophe
 * still in the value. The table metadata is built by hand and wrapped in a
 * FilterDatabaseEntityInfo, so the parser can find the column and its type.
 */
using DevExpress.Data.Filtering;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms.Filters.Parser;
using Xunit;

namespace Optima.Tests.WinForms.Filters
{
    /// <summary>
    /// A list filter saved in the symbolic (Clarion) form, turned into criteria when the filters are read
    /// (DatabaseFilterRepository, RegistryFilterRepository through FilterParserFactory's DevExFilterParser).
    /// </summary>
    public class DevExFilterParserTests
    {
        [Fact]
        public void SymbolicFilterOnATextColumnKeepsAnApostropheInItsValue()
        {
            var table = new TableInfo
            {
                Name = "CDN.Kontrahenci",
                Columns = new[] { new ColumnInfo { Name = "Knt_Nazwa1", TypeSerializable = "varchar(50)", DefinitionSerializable = "NULL" } }
            };
            var entities = new DatabaseEntityInfoCollection();
            entities.Tables.Add(new FilterDatabaseEntityInfo(table));

            // Each pair of backslashes in the C# literal is one backslash in the string the parser
            // receives. The value holds an apostrophe, so parsing the result below shows whether
            // the quote survived in the generated text.
            string expression = new DevExFilterParser().ParseSymbolicFilter(entities, "F|Knt_Nazwa1\\\\\\\\|01O'Brien\\\\\\\\|");

            // The casts throw unless the result is one binary operator with a property on the left
            // and a constant on the right, so they are part of the check.
            var criteria = (BinaryOperator)CriteriaOperator.Parse(expression);
            Assert.Equal(BinaryOperatorType.Equal, criteria.OperatorType);
            Assert.Equal("Knt_Nazwa1", ((OperandProperty)criteria.LeftOperand).PropertyName);
            Assert.Equal("O'Brien", ((OperandValue)criteria.RightOperand).Value);
        }
    }
}
