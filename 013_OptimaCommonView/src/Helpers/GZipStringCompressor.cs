/*
 * Round-trips text as gzip wrapped in Base64: Compress turns the text into UTF-8 bytes, passes
 * them through a GZipStream into memory and encodes the result, and Decompress undoes each step in
 * reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using System.IO;
using System.IO.Compression;

namespace Optima.Common.View.Helpers {
    class GZipStringCompressor {
        public static string Compress(string input) {
            var inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            using (var inputStream = new MemoryStream(inputBytes)) {
                using (var outputStream = new MemoryStream()) {
                    using (var gZipStream = new GZipStream(outputStream, CompressionMode.Compress)) {
                        inputStream.CopyTo(gZipStream);
                    }
                    return Convert.ToBase64String(outputStream.ToArray());
                }
            }
        }

        public static string Decompress(string input) {
            using (var inputStream = new MemoryStream(Convert.FromBase64String(input))) {
                using (var outputStream = new MemoryStream()) {
                    using (var gZipStream = new GZipStream(inputStream, CompressionMode.Decompress)) {
                        gZipStream.CopyTo(outputStream);
                    }
                    return Encoding.UTF8.GetString(outputStream.ToArray());
                }
            }
        }
    }
}
