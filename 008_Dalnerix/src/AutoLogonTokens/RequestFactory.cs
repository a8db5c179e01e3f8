using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Mime;
using App.Strings;
using RestSharp;

namespace AutoLogonTokens
{
    /// <summary>
    /// Rest request factory.
    /// </summary>
    class RequestFactory : RequestBuilderBase
    {
        
        /// <summary>
        /// Create get request.
        /// </summary>
        /// <returns>request.</returns>
        public IRestRequest CreateGetRequest()
        {
            return CreateRequest(StringDecoder.GetString103(), Method.GET);
        }

        /// <summary>
        /// Create get request with query parameters.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="login">Login.</param>
        /// <returns>request.</returns>
        public IRestRequest CreateQueryRequest(string email, string login)
        {
            return CreateRequest(StringDecoder.GetString104(), Method.GET).
                AddQueryParameter(StringDecoder.GetString83(), email).
                AddQueryParameter(StringDecoder.GetString77(), login);
        }

        /// <summary>
        /// Create get request with url segments.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <param name="number">Number.</param>
        /// <returns>request.</returns>
        public IRestRequest CreateSegmentRequest(string identifier, int number)
        {
            return CreateRequest(StringDecoder.GetString105(), Method.GET).
                AddUrlSegment(StringDecoder.GetString106(), identifier).
                AddUrlSegment(StringDecoder.GetString107(), number.ToString());
        }

        /// <summary>
        /// Create get request with url segments and date header.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <param name="number">Number.</param>
        /// <param name="modifiedSince">Date.</param>
        /// <returns>request.</returns>
        public IRestRequest CreateSegmentWithDateRequest(string identifier, int number, DateTime modifiedSince)
        {
            return CreateRequest(StringDecoder.GetString105(), Method.GET).
                AddUrlSegment(StringDecoder.GetString106(), identifier).
                AddUrlSegment(StringDecoder.GetString107(), number.ToString()).
                AddHeader(StringDecoder.GetString108(), modifiedSince.ToUniversalTime().ToString(StringDecoder.GetString109()));
        }

        /// <summary>
        /// Create upload request.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="login">Login.</param>
        /// <param name="file">File content.</param>
        /// <returns>request.</returns>
        public IRestRequest CreateUploadRequest(string email, string login, byte[] file)
        {
            var request = CreateRequest(StringDecoder.GetString110(), Method.POST).
                AddQueryParameter(StringDecoder.GetString83(), email).
                AddQueryParameter(StringDecoder.GetString77(), login).
                AddHeader(StringDecoder.GetString111(), StringDecoder.GetString112());
            // Multipart is forced so that the file is always sent as form data, even when no other
            // form field is present.
            request.AlwaysMultipartFormData = true;
            // The whole file is held in memory; a file the server rejects as too large comes back
            // as a 413 and is reported as an invalid avatar.
            request.AddFile(StringDecoder.GetString113(), file, StringDecoder.GetString114(), StringDecoder.GetString112());
            return request;
        }

        /// <summary>
        /// Create delete request.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="login">Login.</param>
        /// <returns>request.</returns>
        public IRestRequest CreateDeleteRequest(string email, string login)
        {
            return CreateRequest(StringDecoder.GetString110(), Method.DELETE).
                AddQueryParameter(StringDecoder.GetString83(), email).
                AddQueryParameter(StringDecoder.GetString77(), login);
        }
    }
}
