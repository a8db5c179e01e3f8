using Optima.Common.Licensing;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// Licence sets above bit 31: the licences the callers name beyond the 20 of the key stand on their own bits.
    /// </summary>
    public class LicenseSetTests
    {
        [Fact]
        public void OpisAnalitycznyHoldsNoLaterLicence()
        {
            // Bit 31 written as an int would spread over every higher bit as a negative number.
            var set = new LicenseCollection(License.OpisAnalityczny);

            Assert.True(set.Contains(License.OpisAnalityczny));
            Assert.False(set.ContainsAnyOf(License.POS | License.EMailHandel));
        }

        [Fact]
        public void RemoveMyLicenceTakesOffOnlyTheMark()
        {
            var licences = License.OpisAnalityczny | License.Faktury | License.KasaPrzyjec;

            Assert.Equal(licences, licences.AddMyLicence().RemoveMyLicence());
        }
    }
}
