/*
 * Describes one HTTP call for ServiceInvoker: a ToggleState that selects the mode, a base address,
 * an optional Body string and a list of RequestSegment parameters. The mode decides where the
 * parameters go. For Disabled, BuildUri returns the bare base address and GetBodyBytes encodes the
 * parameters as the body. For Enabled, GetBodyBytes is empty and the parameters are appended to
 * the address. BuildQueryString is a third rendering, which ServiceInvoker uses when Body contains
 * a decoded marker.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using App.Strings;

namespace AutoLogonTokens
{
    /// <summary>
    /// Http request.
    /// </summary>
    [DebuggerDisplay("{Method} {BaseAddress.AbsoluteUri}")]
    class ServiceRequest
    {
        /// <summary>
        /// Form parameters.
        /// </summary>
        private readonly RequestSegment[] _parameters;
        /// <summary>
        /// Method.
        /// </summary>
        public ToggleState Method { get; private set; }
        /// <summary>
        /// BaseAddress.
        /// </summary>
        public Uri BaseAddress { get; private set; }
        /// <summary>
        /// Body.
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="method">method.</param>
        /// <param name="baseAddress">baseAddress.</param>
        /// <param name="parameters">parameters.</param>
        public ServiceRequest(ToggleState method, Uri baseAddress, params RequestSegment[] parameters)
        {
            _parameters = parameters;
            Method = method;
            BaseAddress = baseAddress;
            // Only a Disabled request gets a default Body here; any other state leaves Body null.
            if(method == ToggleState.Disabled)
            {
                Body = StringDecoder.GetString43();
            }
        }

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="method">method.</param>
        /// <param name="baseAddress">baseAddress.</param>
        /// <param name="body">body.</param>
        /// <param name="parameters">parameters.</param>
        public ServiceRequest(ToggleState method, Uri baseAddress, string body, params RequestSegment[] parameters)
        {
            _parameters = parameters;
            Method = method;
            BaseAddress = baseAddress;
            // This constructor stores body exactly as given for every state, null included.
            Body = body;
        }

        /// <summary>
        /// Full address.
        /// </summary>
        public Uri BuildUri()
        {
            // Every state other than Disabled builds an address from the parameters.
            if (Method == ToggleState.Disabled)
            {
                return BaseAddress;
            }

            var builder = new StringBuilder();
            // The leading separator is added only when there is at least one parameter, so a
            // request without parameters resolves to the base address itself.
            if (_parameters.Length != 0)
            {
                builder.Append(StringDecoder.GetString44());
            }

            foreach (var param in _parameters)
            {
                builder.AppendFormat(StringDecoder.GetString45(), param);
            }

            // The relative text is resolved against BaseAddress by the standard Uri(Uri, Uri)
            // rules.
            return new Uri(BaseAddress, new Uri(builder.ToString(), UriKind.Relative));
        }

        /// <summary>
        /// content.
        /// </summary>
        public byte[] GetBodyBytes()
        {
            // Only Enabled gives an empty body; every other state encodes the parameters.
            if(Method == ToggleState.Enabled)
            {
                return new byte[0];
            }

            using (var memoryStream = new MemoryStream())
            {
                // A UTF-8 separator is placed only between parameters. Two parameters give the
                // first's bytes, the separator and then the second's bytes. No parameters give an
                // empty array, which ServiceInvoker sends with no body.
                for (var index = 0; index < _parameters.Length; index++)
                {
                    var byteParameter = _parameters[index].ToBytes();
                    memoryStream.Write(byteParameter, 0, byteParameter.Length);
                    if (index != _parameters.Length - 1)
                    {
                        byteParameter = Encoding.UTF8.GetBytes(StringDecoder.GetString46());
                        memoryStream.Write(byteParameter, 0, byteParameter.Length);
                    }
                }

                return memoryStream.ToArray();
            }

        }

        /// <summary>
        /// Parameters string.
        /// </summary>
        /// <returns>string.</returns>
        public string BuildQueryString()
        {
            var builder = new StringBuilder();
            builder.Append(StringDecoder.GetString47());

            foreach (var parameter in _parameters)
            {
                // Describe() renders only _name and _value, so a parameter built from a byte array
                // appears here without its bytes.
                builder.AppendFormat(StringDecoder.GetString48(), parameter.Describe());
            }

            //skasowanie ostatniego znaku
            builder.Length = builder.Length - 1;
            builder.Append(StringDecoder.GetString49());

            return builder.ToString();
        }
    }
    
}
