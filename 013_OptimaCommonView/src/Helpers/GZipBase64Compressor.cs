/*
 * Converts text to and from a compact string form: UTF-8 bytes are GZip-compressed and then
 * Base64-encoded, and decompression undoes these three steps in reverse order.
 */
using System.IO;
using System.IO.Compression;

namespace Optima.Common.View.Helpers
{
    using System.Text;
    using System;

    /// <summary>
    /// Kompresja i dekompresja tekstu (GZip + base64).
    /// </summary>
    internal class GZipBase64Compressor
    {
        /// <summary>
        /// Kompresuje zawartość do base64(GZip(UTF8)).
        /// </summary>
        public static string CompressToBase64(string xml)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                using (var outputStream = new MemoryStream())
                {
                    // The GZipStream is disposed before ToArray is read because the compressed
                    // trailer is only written on dispose; reading earlier would give truncated
                    // data.
                    using (var zip = new GZipStream(outputStream, CompressionMode.Compress))
                        ms.CopyTo(zip);

                    return Convert.ToBase64String(outputStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Odkompresuje wartość z formatu base64(GZip(UTF8)).
        /// </summary>
        public static string DecompressFromBase64(string base64Xml)
        {
            // Input that is not valid Base64 or not GZip data throws instead of returning a value.
            using (var ms = new MemoryStream(Convert.FromBase64String(base64Xml)))
            {
                using (var outputStream = new MemoryStream())
                {
                    using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                        zip.CopyTo(outputStream);

                    return Encoding.UTF8.GetString(outputStream.ToArray());
                }
            }
        }
    }
}
