namespace AutoLogonTokens
{
    using App.Strings;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    /// <summary>
    /// Reads a server error reply whose JSON holds a status code, a header and an object of extra
    /// properties, flattening that object into Content.
    /// </summary>
    internal class ServiceError : ServiceResponse
    {
        /// <summary>
        /// Returns values from Content dictionary with provided key
        /// </summary>
        /// <param name="key">The key of desired value.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">Thrown, when key does not exist in dictionary</exception>
        /// <returns>Value with passed key</returns>
        public string this[string key]
        {
            get
            {
                return this.Content[key];
            }
        }

        public ServiceError(HttpStatusCode serverStatusCode, string error, string responseContent)
            : base(serverStatusCode, error, responseContent)
        {
            // An empty body cannot be parsed, so this fails early with an ArgumentException.
            if (string.IsNullOrEmpty(responseContent))
            {
                throw new ArgumentException(StringDecoder.GetString119());
            }

            // Parse throws on malformed JSON; if the extra-properties key is absent,
            // additionalPropF is null and the loop below throws.
            var jO = JObject.Parse(responseContent);
            this.StatusCode = jO.Value<int>(StringDecoder.GetString120());
            this.Header = jO.Value<string>(StringDecoder.GetString121());
            var additionalPropF = jO.Value<JObject>(StringDecoder.GetString122());
            this.Content = new Dictionary<string, string>();
            // Only property children are copied; nested values are kept as their JSON text via
            // ToString, and a duplicate name makes Add throw.
            foreach (var p in additionalPropF.Children())
            {
                if (p.Type == JTokenType.Property)
                {
                    var prop = (JProperty)p;
                    this.Content.Add(prop.Name, prop.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Code of error reported by server.
        /// </summary>
        public new int StatusCode { get; private set; }

        public new string Header { get; private set; }

        public new Dictionary<string, string> Content { get; private set; }
    }
}
