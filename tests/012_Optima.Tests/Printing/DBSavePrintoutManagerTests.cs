using Optima.Common.Logic.Wydruki;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// The name a printout's file gets in iBard24: its own name with a unique suffix, and its extension.
    /// </summary>
    public class DBSavePrintoutManagerTests
    {
        [Fact]
        public void ADottedNameKeepsItsWholeNameAndTheUniqueSuffix()
        {
            string name = DBSavePrintoutManager.GetIBardUniqueFileNameFromFullFilePath("/tmp/FA 1.2024.pdf");

            Assert.StartsWith("FA 1.2024_", name);
            Assert.EndsWith(".pdf", name);
        }
    }
}
