// Stands in for the offline XML part of the bank web-service client library (BnkService.Xml, BnkService.Xml.Citi):
// the request and answer of writing payments into a bank's XML file, and the serialization helpers the ERP uses to
// hand a request to the terminal client. The library's XML writer is not here: saving payments refuses as the bank
// calls do.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml.Serialization;

namespace BnkService
{
    /// <summary>The library's helpers for requests kept in files (a request handed to the terminal client and its answer).</summary>
    public static class BnkServiceBase
    {
        public static void SerializeObjectToXMLFile(object _object, Type _type, string _filePath)
        {
            using (var stream = File.Create(_filePath))
                new XmlSerializer(_type).Serialize(stream, _object);
        }

        public static void DeserializeXMLFileToObject(string _filePath, out object _object, Type _type)
        {
            using (var stream = File.OpenRead(_filePath))
                _object = new XmlSerializer(_type).Deserialize(stream);
        }
    }
}

namespace BnkService.Xml
{
    /// <summary>Payments to be written into a bank's XML file.</summary>
    public class SavePaymentsToXmlRequest
    {
        /// <summary>The kind of payments of the file (a Citi payment type).</summary>
        public object PaymentsType { get; set; }
        public DateTime OperationDate { get; set; }
        public string PrincipalName { get; set; }
        public string OutputXmlRequestFile { get; set; }
        public bool AppendIfOutputFileExists { get; set; }
        public List<SendPaymentsRequestPaymentData> Payments { get; set; } = new List<SendPaymentsRequestPaymentData>();
    }

    public class SavePaymentsToXmlResponse
    {
        public bool RequestSavedOK { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessageDescription { get; set; }
        public List<SendPaymentsResponsePaymentData> Payments { get; set; } = new List<SendPaymentsResponsePaymentData>();
    }
}

namespace BnkService.Xml.Citi
{
    /// <summary>The kinds of payments of a Citi XML file.</summary>
    public enum CitiPaymentType
    {
        Domestic,
        SEPA,
        SplitPayment,
        Tax,
        International,
        EUR,
    }

    /// <summary>The library's writer of Citi XML payment files: not here, so saving refuses.</summary>
    public class BnkServiceXmlCitiManager
    {
        public Xml.SavePaymentsToXmlResponse SavePaymentsToXml(Xml.SavePaymentsToXmlRequest _request)
        {
            throw new CommunicationException("The bank's XML payment writer (BnkService.Xml.Citi) is not available: the payments were not saved.");
        }
    }
}
