/*
 * Carries one file id read from a service reply.
 */
using Newtonsoft.Json;

namespace IBARDConnector.Structures
{
    public class FileIdMap
    {
        public long FileId { get; set; }
    }
}
