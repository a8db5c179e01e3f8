namespace Dalnerix.SSO.Client.Communication.Converters
{
    using Dalnerix.SSO.Client.Communication.Responses.SSO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The service server entries response converter.
    /// </summary>
    public class AddresingServiceConverter : JsonConverter
    {
        /// <summary>
        /// JSON path of deserialized object.
        /// </summary>
        private string path;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="path">JSON path of deserialized object.</param>
        public AddresingServiceConverter(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Applies only to the exact declared type IList of AddresingService, not List or arrays.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IList<AddresingService>);
        }

        /// <summary>
        /// Converter inner method.
        /// </summary>
        /// <param name="reader">The JSON source reader.</param>
        /// <param name="objectType">Target type.</param>
        /// <param name="existingValue">Existing value of object being read.</param>
        /// <param name="serializer">The calling serializer</param>
        /// <returns>Converted object</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the whole current object, then picks the list at the configured path inside
            // it.
            JObject jo = JObject.Load(reader);
            // If the path does not match, SelectToken returns null and ToObject throws; the result
            // is copied into a new List.
            return new List<AddresingService>(jo.SelectToken(this.path).ToObject<IList<AddresingService>>());
        }

        /// <summary>
        /// Writing is a no-op, so serializing through this converter emits nothing for the value.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
