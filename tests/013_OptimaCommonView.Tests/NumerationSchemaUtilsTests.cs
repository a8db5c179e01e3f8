using System;
using Optima.Common.Enums;
using Optima.Common.View.Definicje;
using Xunit;

namespace OptimaCommonView.Tests.Definicje
{
    /// <summary>
    /// The document-definition screens (DDfEdycjaView, DDfListaView) read and write a numbering schema through
    /// NumerationSchemaUtils: tokens joined by "/" as stored in DDf_Numeracja.
    /// </summary>
    public class NumerationSchemaUtilsTests
    {
        [Fact]
        public void SchemaTextRoundTripsThroughItsParts()
        {
            var utils = new NumerationSchemaUtils();
            var parts = utils.ParseNumerationSchema("@symbol/@numer/@rok_kal");

            Assert.Equal(new[] { NumerationSchemaPart.Symbol, NumerationSchemaPart.NumerZZerami, NumerationSchemaPart.RokKal }, parts);
            Assert.Equal("@symbol/@numer/@rok_kal", utils.GetNumerationSchema(parts));
        }

        [Fact]
        public void SampleShowsAtMostFivePartsAndSkipsEmptyOnes()
        {
            // the sixth part (@miesiac) is cut; @brak and an unknown token add nothing
            string sample = new NumerationSchemaUtils().CreateSample("@symbol/@numer/@brak/@obcy/@rok_kal/@miesiac", "FS", OptimaType.FakturaSprzedazy);

            Assert.Equal("FS/" + NumerationSchemaResource.NumerZZeramiReplace + "/" + DateTime.Now.Year, sample);
        }

        [Fact]
        public void LowerCaseNumberWithoutZerosIsKnownOnlyInPersonnelFileSchemes()
        {
            var utils = new NumerationSchemaUtils();

            Assert.Equal(NumerationSchemaResource.NumerBezZerReplace, utils.CreateSample("@numers", "X", OptimaType.ETeczka));
            Assert.Equal(string.Empty, utils.CreateSample("@numers", "X", OptimaType.FakturaSprzedazy));
        }
    }
}
