using Optima.Common.Logic.Filters.Parser;
using Xunit;

namespace Optima.Tests012
{
    public class FilterPictureParserTests
    {
        [Fact]
        public void NumericPictureGivesSignedNumberMask()
        {
            Mask mask = new PictureParser().Parse("@n-14.2");

            Assert.Equal(MaskType.Numeric, mask.MaskType);
            Assert.True(mask.AllowNegativeValues);
            Assert.Equal(14, mask.MaxLength);
            Assert.Equal("##########0.00;-##########0.00", mask.Value);
        }

        [Fact]
        public void DatePictureWithSeparatorAndUnknownNumber()
        {
            Assert.Equal("dd-MM-yyyy", new PictureParser().Parse("@d6-").Value);
            Assert.Throws<System.ArgumentException>(() => new PictureParser().Parse("@d99"));
        }
    }
}
