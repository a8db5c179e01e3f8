/*
 * JSON model of a contractor verification result. It combines the invoice subject (a
 * ContractorLookupDto), data under gus_data (a ContractorGusDataDto), a flag for existence in a
 * dictionary and a language value. Each property only reads and writes its backing field.
 */
using Newtonsoft.Json;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using ContractorLookupModels;

namespace ContractorVerificationModels;

internal class ContractorVerificationResponse
{
    private ContractorLookupDto _invoiceSubject;

    private ContractorGusDataDto _gusData;

    private bool _existsInDictionary;

    private ContractorVerificationLanguage _language;

    [JsonProperty("invoice_subject")]
    public ContractorLookupDto InvoiceSubject
    {
        get
        {
            return _invoiceSubject;
        }
        set
        {
            _invoiceSubject = value;
        }
    }

    /// <summary>
    /// Include makes the serializer write "gus_data": null when no data is set, instead of leaving
    /// the property out.
    /// </summary>
    [JsonProperty("gus_data", NullValueHandling = NullValueHandling.Include)]
    public ContractorGusDataDto GusData
    {
        get
        {
            return _gusData;
        }
        set
        {
            _gusData = value;
        }
    }

    [JsonProperty("exists_in_dictionary")]
    public bool ExistsInDictionary
    {
        get
        {
            return _existsInDictionary;
        }
        set
        {
            _existsInDictionary = value;
        }
    }

    [JsonProperty("language")]
    public ContractorVerificationLanguage Language
    {
        get
        {
            return _language;
        }
        set
        {
            _language = value;
        }
    }
}
