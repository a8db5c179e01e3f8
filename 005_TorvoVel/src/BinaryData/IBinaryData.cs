/*
 * Binary data record holding a nullable thumbnail flag and a nullable integer id.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryData
    {
        bool? Thumbnail { get; set; }
        int? Id { get; set; }
    }
}
