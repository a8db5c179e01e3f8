/*
 * JSON data holder with the same "nip" and "nazwa" mapping as ContractorLookupDto;
 * ContractorVerificationResponse uses it for the gus_data property.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor;

public class ContractorGusDataDto
{
    private string _nip;

    private string _nazwa;

    [JsonProperty("nip")]
    public string Nip
    {
        get
        {
            return _nip;
        }
        set
        {
            _nip = value;
        }
    }

    [JsonProperty("nazwa")]
    public string Nazwa
    {
        get
        {
            return _nazwa;
        }
        set
        {
            _nazwa = value;
        }
    }
}
