/*
 * Plain data holder for one skin element: text Content, raw Data bytes with a MIME type, and a
 * SkinId that links it back to a skin.
 */
namespace TorvoVel.Skin
{
    public class SkinElement : ISkinElement
    {
        public string Code { get; set; }

        public string Content { get; set; }

        public byte[] Data { get; set; }

        public int Id { get; set; }

        public string MimeType { get; set; }

        public int SkinId { get; set; }

        public int Type { get; set; }

        public string Name { get; set; }

        public string FolderName { get; set; }
    }
}
