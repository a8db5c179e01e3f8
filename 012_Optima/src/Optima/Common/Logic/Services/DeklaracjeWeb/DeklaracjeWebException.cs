/*
 * Carries a failed reply from the web declarations service as a WebException. The message is built
 * from the HTTP response, while the raw body and the list of fields the service reported as
 * missing are kept for the caller. The message and the field list both come from parsing the JSON
 * "Message" text. So a reply that names missing fields yields a message listing exactly those
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    public class DeklaracjeWebException : WebException
    {
        /// <summary>
        /// Null when built from a plain message, as is the content.
        /// </summary>
        private readonly HttpResponseMessage _responseMessage;
        private readonly string _responseContent;
        private readonly List<string> _missingFields;

        public HttpResponseMessage ResponseMessage => _responseMessage;
        public string ResponseContent => _responseContent;
        public List<string> MissingFields => _missingFields;
        /// <summary>
        /// Leaves the response and content null and the field list empty.
        /// </summary>
        public DeklaracjeWebException(string message)
           : base(message)
        {
            _missingFields = new List<string>();
        }

        /// <summary>
        /// The service's failed answer: the message names the missing fields or the status, request
        /// and response (ParseErrorMessage); the body is kept and its missing fields listed.
        /// </summary>
        public DeklaracjeWebException(HttpResponseMessage response)
           : base(ParseErrorMessage(response))
        {
            _responseMessage = response;
            try
            {
                // The body is read synchronously; any failure leaves the content null and so the
                // field list empty.
                _responseContent = response?.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                _responseContent = null;
            }
            _missingFields = ParseMissingFields(_responseContent);
        }

        private static string ParseErrorMessage(HttpResponseMessage response)
        {
            // A null response gets a fixed unknown-error text.
            if (response == null)
                return "Nieznany błąd!";

            try
            {
                string responseBody = response.Content?.ReadAsStringAsync().GetAwaiter().GetResult() ?? "";
                var fields = ParseMissingFields(responseBody);

                // Missing fields take precedence; otherwise the message combines the reason phrase
                // (or a fallback), the request and the response.
                if (fields.Any())
                {
                    return $"Brakujące pola: {string.Join(", ", fields)}";
                }
                return $"{response.ReasonPhrase ?? "Nieznany błąd"}.\nRequest: {response.RequestMessage?.ToString() ?? "Unknown"}.\nResponse: {response}";
            }
            catch (Exception ex)
            {
                // Any exception while reading or parsing is folded into the message, so it never
                // escapes the base constructor call.
                return $"Błąd przetwarzania: {ex.Message}";
            }
        }

        private static List<string> ParseMissingFields(string responseBody)
        {
            var missingFields = new List<string>();

            if (string.IsNullOrEmpty(responseBody))
                return missingFields;

            // Takes the first JSON "Message" value as raw text, without unescaping it.
            var messageMatch = Regex.Match(responseBody, @"""Message""\s*:\s*""([^""]*(?:\\.[^""]*)*)""");
            if (messageMatch.Success)
            {
                string message = messageMatch.Groups[1].Value;

                string fieldsPattern = @"Missing fields:\s*(.+)";
                var fieldsMatch = Regex.Match(message, fieldsPattern);

                if (fieldsMatch.Success)
                {
                    string fieldsText = fieldsMatch.Groups[1].Value;
                    // For example, "Missing fields: Firma.Nip is null, Okres is null" yields
                    // Firma.Nip and Okres, since dotted names are matched whole.
                    string fieldPattern = @"(\w+(?:\.\w+)*)\s+is\s+null";
                    var fieldMatches = Regex.Matches(fieldsText, fieldPattern);

                    foreach (Match match in fieldMatches)
                    {
                        missingFields.Add(match.Groups[1].Value);
                    }
                }
            }

            return missingFields;
        }
    }
}
