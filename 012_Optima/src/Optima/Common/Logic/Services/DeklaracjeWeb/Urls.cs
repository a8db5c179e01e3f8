/*
 * Gathers the relative endpoint names of the declarations web service as static string properties,
 * and two private helpers that build query strings from a DocumentInfo. The helpers follow the
 * same patterns as DocumentInfo.GetUrl, but they read the token, document, version and system from
 * the DocumentInfo they are given. No member keeps any state.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    using System;

    public class Urls
    {
        /// <summary>
        /// Returns the query part without a leading ? and without escaping; the none and key types
        /// give an empty string.
        /// </summary>
        private static string GetUrlParam(UrlParamType _urlParamType, DocumentInfo _docInfo)
        {
            var result = "";
            switch (_urlParamType)
            {
                case UrlParamType.token:
                    result = "token=" + _docInfo.Token;
                    break;
                case UrlParamType.doc:
                    result = "document=" + _docInfo.Document;
                    break;
                case UrlParamType.docver:
                    result = string.Format("document={0}&formVersion={1}", _docInfo.Document, _docInfo.Version);
                    break;
                case UrlParamType.docversys:
                    result = string.Format("document={0}&formVersion={1}&systemType={2}", _docInfo.Document, _docInfo.Version, (int)_docInfo.System);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Unlike DocumentInfo.GetUrl, this has no key or docvertoken case, so those types fall to
        /// default and give an empty string.
        /// </summary>
        private static string GetUrl(string _url, UrlParamType _urlParamType, DocumentInfo _docInfo)
        {
            var result = "";
            switch (_urlParamType)
            {
                case UrlParamType.none:
                    result = _url;
                    break;
                case UrlParamType.token:
                    result = _url + "?token=" + _docInfo.Token;
                    break;
                case UrlParamType.doc:
                    result = _url + "?document=" + _docInfo.Document;
                    break;
                case UrlParamType.docver:
                    result = string.Format("{0}?document={1}&formVersion={2}",
                            _url, _docInfo.Document, _docInfo.Version);
                    break;
                case UrlParamType.docversys:
                    // The system type is written as its integer value, as in DocumentInfo.
                    result = string.Format("{0}?document={1}&formVersion={2}&systemType={3}",
                            _url, _docInfo.Document, _docInfo.Version, (int)_docInfo.System);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Relative paths with no leading or trailing slash; a caller must add the separator when
        /// joining them to a base address.
        /// </summary>
        public static string Schema => "schema";
        public static string Versions => "versions";
        public static string Validation => "validation";
        public static string Attachemnt => "attachemnt";
        /// <summary>
        /// Some paths contain a slash, so they name a sub-resource of an endpoint rather than a
        /// single segment.
        /// </summary>
        public static string AttachemntVersions => "attachemnt/versions";
        public static string Model => "model";
        public static string Init => "init";
        public static string Offices => "offices";
        public static string Opp => "opp";
        public static string FilledForm => "formCompletion";
        public static string Action => "action";
        public static string FormRegisterCorrection => "formRegister/correction";
        public static string FormRegisterEdit => "formRegister/edit";
        public static string FormRegisterRecalulation => "formRegister/recalculation";
        public static string FormRegisterNew => "formRegister/new";
        public static string ConvertXml => "convert/xml";
        public static string FormRegister => "formRegister";
        public static string FormDefinition => "formDefinition";
        public static string FilledFormGeneratXmlEDeclaration => "formCompletion/generateXmlEDeclaration";
        public static string ApiPrintoutPrint => "printout/print";
        public static string ApiPrintoutExport => "printout/export";
        /// <summary>
        /// Every member is static, so an instance carries no data.
        /// </summary>
        public Urls()
        {
        }
    }
}
