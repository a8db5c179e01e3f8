using System.Linq;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The user columns of a customized list (UserColumnInfoCollection): the columns with a data expression are
    /// numbered Usr_Column1, Usr_Column2, ... and handed to the list's query.
    /// </summary>
    public class UserColumnInfoCollectionTests
    {
        [Fact]
        public void ClearingAnExpressionLeavesNoDuplicateAlias()
        {
            var columns = UserColumnInfoCollection.CreateInstance();
            columns.Add(new UserColumnInfo { Caption = "Nazwa wielkimi" });
            columns.Add(new UserColumnInfo { Caption = "Miasto wielkimi" });
            columns[0].DataExpression = "UPPER(Knt_Nazwa1)";
            columns[1].DataExpression = "UPPER(Knt_Miasto)";

            columns[0].DataExpression = string.Empty;

            Assert.Equal(new[] { "Usr_Column1" }, columns.GetColumnExpressions().Select(expression => expression.Alias));
        }
    }
}
