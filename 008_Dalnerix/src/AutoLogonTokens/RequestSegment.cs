using System;
using System.Text;
using System.Web;
using App.Strings;

namespace AutoLogonTokens
{
    /// <summary>
    /// Form paramater.
    /// </summary>
    class RequestSegment
    {
        /// <summary>
        /// Parameter name.
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// Parameter value.
        /// </summary>
        private readonly string _value;
        /// <summary>
        /// Byte value.
        /// </summary>
        private readonly byte[] _byteValue;
        /// <summary>
        /// Encoding.
        /// </summary>
        private readonly Encoding _encoding;
        /// <summary>
        /// Determine if ValueEncoding should be escaped.
        /// </summary>
        private readonly bool _escape;
        /// <summary>
        /// structure.
        /// </summary>
        /// <param name="name">pair name.</param>
        /// <param name="encoding">encoding.</param>
        /// <param name="escape">Determine if ValueEncoding should be escaped.</param>
        private RequestSegment(string name, Encoding encoding, bool escape)
        {
            _name = name;
            // A null encoding means UTF-8.
            _encoding = encoding ?? Encoding.UTF8;
            _escape = escape;
        }
        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="name">pair name.</param>
        /// <param name="value">pair value.</param>
        /// <param name="escape">Determine if ValueEncoding should be escaped.</param>
        /// <param name="encoding">encoding.</param>
        public RequestSegment(string name, string value, bool escape = false, Encoding encoding = null) : this(name, encoding, escape)
        {
            // Exactly one of the value string and the byte value is set, and the string value
            // takes precedence when rendering.
            _value = value;
        }
        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="name">pair name.</param>
        /// <param name="byteValue">pair byte value.</param>
        /// <param name="escape">Determine if ValueEncoding should be escaped.</param>
        /// <param name="encoding">encoding.</param>
        public RequestSegment(string name, byte[] byteValue, bool escape = false, Encoding encoding = null) : this(name, encoding, escape)
        {
            // A null byte array is not checked here and fails later, in Render or ToBytes.
            _byteValue = byteValue;
        }
        /// <summary>
        /// Return string value.
        /// </summary>
        /// <returns>string value.</returns>
        public virtual string Render()
        {
            if(_value != null)
            {
                if(_escape)
                {
                    // The value is URL-encoded with the segment's own encoding, while the name is
                    // never encoded.
                    return _name + StringDecoder.GetString41() + HttpUtility.UrlEncode(_value, _encoding);
                }
                return _name + StringDecoder.GetString41() + _value;
            }

            var builder = new StringBuilder();
            builder.Append(_name);
            builder.Append(StringDecoder.GetString41());

            if (!_escape)
            {
                // The bytes are decoded as text in the segment's encoding, so bytes that are
                // invalid in that encoding may not come back unchanged.
                builder.Append(_encoding.GetString(_byteValue));
            }
            else
            {
                // When escaping, the bytes are first decoded and then URL-encoded. ToBytes instead
                // encodes the raw bytes directly, so the two methods can give different results.
                builder.Append(HttpUtility.UrlEncode(_encoding.GetString(_byteValue), _encoding));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Return byte value.
        /// </summary>
        /// <returns>byte value.</returns>
        public byte[] ToBytes()
        {
            using (var memoryStream = new System.IO.MemoryStream())
            {
                // The name is written unescaped, so any separator characters it contains are
                // passed through as they are.
                var nameBytes = _encoding.GetBytes(_name);
                memoryStream.Write(nameBytes, 0, nameBytes.Length);

                var equalityBytes = _encoding.GetBytes(StringDecoder.GetString41());
                memoryStream.Write(equalityBytes, 0, equalityBytes.Length);

                if (_value != null)
                {
                    if (_escape)
                    {
                        var valueBytes = HttpUtility.UrlEncodeToBytes(_value, _encoding);
                        memoryStream.Write(valueBytes, 0, valueBytes.Length);
                    }
                    else
                    {
                        var valueBytes = _encoding.GetBytes(_value);
                        memoryStream.Write(valueBytes, 0, valueBytes.Length);
                    }
                }
                else
                {
                    if (_escape)
                    {
                        // Raw bytes are URL-encoded without any decoding, so binary content passes
                        // through losslessly.
                        var valueBytes = HttpUtility.UrlEncodeToBytes(_byteValue);
                        memoryStream.Write(valueBytes, 0, valueBytes.Length);
                    }
                    else
                    {
                        memoryStream.Write(_byteValue, 0, _byteValue.Length);
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// ToStrign.
        /// </summary>
        /// <returns>ToStrign.</returns>
        public string Describe()
        {
            // Only the string value is shown, so segments that carry bytes appear with an empty
            // value.
            return String.Format(StringDecoder.GetString42(), _name, _value);
        }
    }
}
