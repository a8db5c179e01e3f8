// Stands in for the LumiSoft.Net MIME constants and helpers the mail classes use (media types, transfer encodings,
// disposition types, RFC 2822 dates, the encoded-word setting); dates go through MimeKit.
using System;
using System.Text;

namespace LumiSoft.Net.MIME
{
    public static class MIME_MediaTypes
    {
        public static class Text
        {
            public const string plain = "text/plain";
            public const string html = "text/html";
        }

        public static class Multipart
        {
            public const string mixed = "multipart/mixed";
            public const string alternative = "multipart/alternative";
            public const string related = "multipart/related";
            public const string signed = "multipart/signed";
        }

        public static class Application
        {
            public const string octet_stream = "application/octet-stream";
        }
    }

    public static class MIME_TransferEncodings
    {
        public const string SevenBit = "7bit";
        public const string EightBit = "8bit";
        public const string Binary = "binary";
        public const string QuotedPrintable = "quoted-printable";
        public const string Base64 = "base64";
    }

    public static class MIME_DispositionTypes
    {
        public const string Inline = "inline";
        public const string Attachment = "attachment";
    }

    /// <summary>How non-ASCII header text is to be written (RFC 2047 encoded words, Q or B, in a charset).</summary>
    public class MIME_Encoding_EncodedWord
    {
        public MIME_Encoding_EncodedWord(MIME_EncodedWordEncoding encoding, Encoding charset)
        {
            if (charset == null)
                throw new ArgumentNullException("charset");
            Encoding = encoding;
            Charset = charset;
        }

        public MIME_EncodedWordEncoding Encoding { get; private set; }

        public Encoding Charset { get; private set; }
    }

    public static class MIME_Utils
    {
        public static string DateTimeToRfc2822(DateTime dateTime)
        {
            return MimeKit.Utils.DateUtils.FormatDate(new DateTimeOffset(dateTime));
        }

        /// <summary>Parses an RFC 2822 date into local time; throws ArgumentException when it is none.</summary>
        public static DateTime ParseRfc2822DateTime(string value)
        {
            DateTimeOffset date;
            if (value == null || !MimeKit.Utils.DateUtils.TryParse(value, out date))
                throw new ArgumentException("Invalid RFC 2822 date-time value '" + value + "'.");
            return date.LocalDateTime;
        }
    }
}
