using System.Web;

namespace RSyncLib.Utilities
{
    /// <summary>
    /// The content type sent with an uploaded file, taken from its extension.
    /// </summary>
    public static class ContentTypes
    {
        public static string GetMimeType(string extension)
        {
            return MimeMapping.GetMimeMapping("file" + extension);
        }
    }
}
