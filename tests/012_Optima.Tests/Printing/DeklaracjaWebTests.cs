using System.Net;
using System.Net.Http;
using Optima.Common.Logic.Services.DeklaracjeWeb;
using Optima.Common.Logic.Services.DeklaracjeWeb.Common;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// The web declaration form (COM DeklaracjaWeb): the declaration module hands over its declaration code and form
    /// version, and the local declarations service is asked for that form by name and version; a refusal of the
    /// service names the missing fields.
    /// </summary>
    public class DeklaracjaWebTests
    {
        [Fact]
        public void DeclarationCodeAndVersionNameTheFormAskedOfTheService()
        {
            var deklaracja = new DeklaracjaWeb();

            deklaracja.SetDeklarationType(17, 3);
            Assert.Equal("http://localhost:5000/api/form?document=CIT8&formVersion=3&systemType=1",
                deklaracja.DocumentInfo.GetUrl("http://localhost:5000/api/form", UrlParamType.docversys));

            // JPK_V7 is kept as the VAT-7 declaration; its form versions start after the 20 of VAT-7
            deklaracja.SetDeklarationType(1, 22);
            Assert.Equal("document=JPKV7&formVersion=2", deklaracja.DocumentInfo.GetUrl(UrlParamType.docver));
            Assert.False(deklaracja.DocumentInfo.FormDefinitionOK);
        }

        [Fact]
        public void SetDataWithAOneLetterFieldStoresTheValueNotAnArray()
        {
            var deklaracja = new DeklaracjaWeb();
            deklaracja.SetDeklarationType(17, 3);

            deklaracja.SetData("Naglowek.P", 5);

            Assert.Equal("{\"Naglowek\":{\"P\":5}}", deklaracja.InputDataJson);
        }

        [Fact]
        public void GetDataCountsAnArrayInsideIndexedElements()
        {
            var deklaracja = new DeklaracjaWeb();
            deklaracja.DocumentInfo.OutputDataModel = "{\"A\":[{\"B\":[{\"C\":[1,2,3]}]}]}";

            Assert.Equal(3, deklaracja.GetData("A[0].B[0].C[]"));
        }

        [Fact]
        public void RefusedRequestThrowsWithTheMissingFields()
        {
            var response = new HttpResponseMessage(HttpStatusCode.BadRequest)
            {
                Content = new StringContent("{\"Message\":\"Missing fields: Firma.Nip is null, Pesel is null\"}")
            };

            var error = Assert.Throws<DeklaracjeWebException>(() => DeklaracjeHttpClient.CheckResponse(response));

            Assert.Equal(new[] { "Firma.Nip", "Pesel" }, error.MissingFields);
            Assert.Equal("Brakujące pola: Firma.Nip, Pesel", error.Message);
            Assert.Same(response, error.ResponseMessage);
        }

        [Fact]
        public void QueryResultSentToTheFormCarriesItsValue()
        {
            var result = new ErpQueryResult { Value = "5260250274", Success = true };

            var received = (ErpQueryResult)new ErpQueryResult().Deserialize(result.Serialize());

            Assert.Equal("5260250274", received.Value);
            Assert.True(received.Success);
        }
    }
}
