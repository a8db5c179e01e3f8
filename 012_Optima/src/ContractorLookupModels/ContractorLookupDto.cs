/*
 * JSON data holder that maps the "nip" and "nazwa" properties to Nip and Nazwa through Newtonsoft
 * attributes, each backed by a plain field.
 */
using Newtonsoft.Json;

namespace ContractorLookupModels;

internal class ContractorLookupDto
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
