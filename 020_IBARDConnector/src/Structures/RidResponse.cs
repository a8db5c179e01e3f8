/*
 * Reads the rid value from the reply's rid field.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class RidResponse
    {
        [DeserializeAs(Name = "rid")]
        public string Rid { get; set; }
    }
}
