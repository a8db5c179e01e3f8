/*
 * Sends a ServiceRequest over HttpWebRequest and turns the outcome into a ServiceResponse or a
 * client exception. Send builds the URI and body from the request and can attach client
 * certificates. It then writes the body, reads the whole response as UTF-8 text, and maps network
 * failures to UnauthorizedOperationException, ConnectionException or SSOUnexpectedErrorException.
 * SendAndValidate calls Send, wraps the result in a ServiceError and turns its numeric code into
 * either a returned value or a specific exception, using HandleRedirect for code 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using App.Strings;
using Common.Logging;
using Dalnerix.SSO.Client.Exceptions;
using Dalnerix.SSO.Client.Exceptions.SSO;

namespace AutoLogonTokens
{
    /// <summary>
    /// http client. 
    /// </summary>
    internal class ServiceInvoker
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ServiceInvoker));
        /// <summary>
        /// Send request.
        /// </summary>
        /// <returns>Http request result.</returns>
        public static ServiceResponse Send(ServiceRequest request, X509Certificate2Collection clientCertificates = null)
        {
            Logger.DebugFormat(StringDecoder.GetString50(), request.Method, request.BuildUri());
            var sdkRequest = (HttpWebRequest) WebRequest.Create(request.BuildUri());
            
            // Connections are not kept alive, so each call opens a fresh connection.
            sdkRequest.KeepAlive = false;
            Logger.DebugFormat(StringDecoder.GetString51(), sdkRequest.KeepAlive);

            // The HTTP verb comes from the ToggleState: Disabled selects one decoded verb, and
            // every other state selects the other.
            sdkRequest.Method = request.Method == ToggleState.Disabled ? StringDecoder.GetString53() : StringDecoder.GetString52();

            // The request's Body string is used as the Content-Type value. When it is null or
            // empty, a decoded default is used instead, which is the same value the ServiceRequest
            // constructor assigns for Disabled requests.
            sdkRequest.ContentType = !String.IsNullOrEmpty(request.Body) ? request.Body : StringDecoder.GetString43();
            Logger.DebugFormat(StringDecoder.GetString54(), sdkRequest.ContentType);

            //add client certificate
            if (clientCertificates != null )
            {
                foreach (var clientCertificate in clientCertificates)
                {
                    Logger.DebugFormat(StringDecoder.GetString55(), clientCertificate);
                }
                sdkRequest.ClientCertificates.AddRange(clientCertificates);
            }
            //nie podaza za przekierowaniami
            sdkRequest.AllowAutoRedirect = false;
            Logger.DebugFormat(StringDecoder.GetString56(), sdkRequest.AllowAutoRedirect);

            byte[] byteArray;
            // When Body contains the decoded marker, the text from BuildQueryString is sent,
            // encoded as ASCII. Otherwise the bytes from GetBodyBytes are sent, and those are
            // empty for Enabled requests.
            if (request.Body.Contains(StringDecoder.GetString57()))
            {
                var contents = request.BuildQueryString();
                byteArray = Encoding.ASCII.GetBytes(contents);
            }
            else
            {
                byteArray = request.GetBodyBytes();
            }

            sdkRequest.ContentLength = byteArray.Length;

            try
            {
                // A zero-length body skips opening the request stream, so a request without a
                // payload sends only headers.
                if (sdkRequest.ContentLength != 0)
                {
                    using (var stream = sdkRequest.GetRequestStream())
                    {
                        stream.Write(byteArray, 0, byteArray.Length);
                        sdkRequest.GetRequestStream().Flush();
                    }
                }

                using (var response = (HttpWebResponse)sdkRequest.GetResponse())
                {
                    var responseStatusCode = response.StatusCode;
                    var contentType = response.Headers[StringDecoder.GetString58()];

                    Logger.DebugFormat(StringDecoder.GetString59(), response.StatusCode);
                    Logger.DebugFormat(StringDecoder.GetString60(), contentType);

                    using (var memoryStream = new MemoryStream())
                    {
                        string responseContent;
                        using (var resultStream = response.GetResponseStream())
                        {
                            var buf = new byte[1024];
                            int bytesRead;
                            // Stream.Read returns 0 at the end of the stream, so the end is
                            // detected in the zero-read branch when ReadByte returns -1. If
                            // ReadByte yields data instead, a zero byte is dropped, any other byte
                            // is kept, and reading resumes.
                            while ((bytesRead = resultStream.Read(buf, 0, buf.Length)) != -1)
                            {
                                //reset by peer
                                if (bytesRead == 0)
                                {
                                    int b = resultStream.ReadByte();
                                    if (b == -1)
                                        break;
                                    if (b == 0)
                                        continue;
                                    memoryStream.WriteByte((byte) b);
                                }
                                memoryStream.Write(buf, 0, bytesRead);
                            }
                        }

                        // The body is decoded as UTF-8 whatever the Content-Type header says.
                        responseContent = Encoding.UTF8.GetString(memoryStream.ToArray());

                        Logger.DebugFormat(StringDecoder.GetString61(), responseContent);

                        return new ServiceResponse(responseStatusCode, contentType, responseContent);
                    }
                }
            }
            catch (WebException webEx)
            {
                Logger.Error(StringDecoder.GetString62(), webEx);
                // A TLS handshake failure is reported as an authorization failure rather than as a
                // connection problem.
                if (webEx.Status == WebExceptionStatus.SecureChannelFailure)
                {
                    throw new UnauthorizedOperationException();
                }
                // A WebException that carries a response means the server answered with an error
                // status. Without a response the failure happened in transport, and its
                // WebExceptionStatus is kept in the ConnectionException.
                if (webEx.Response != null)
                {
                    // Proper HTTP error responses should be handled a level up.
                    throw new SSOUnexpectedErrorException(webEx);
                }
                else
                {
                    throw new ConnectionException(webEx.Status, webEx);
                }
            }
            catch (IOException ioEx)
            {
                Logger.Error(StringDecoder.GetString62(), ioEx);
                throw new ConnectionException();
            }
            catch (Exception ex)
            {
                // Any other exception is logged and replaced by an SSOUnexpectedErrorException
                // that does not carry the original as its inner exception.
                Logger.Error(StringDecoder.GetString62(), ex);

                throw new SSOUnexpectedErrorException();
            }
        }
        /// <summary>
        /// Send request and validate result.
        /// </summary>
        /// <returns>service response.</returns>
        public static ServiceError SendAndValidate(ServiceRequest request, X509Certificate2Collection clientCertificates = null)
        {
            var result = Send(request, clientCertificates);
            // ServiceError exposes a numeric StatusCode that is read below as a service code,
            // while the cast to ServiceResponse reads the HTTP status instead.
            var response = new ServiceError(result.StatusCode, result.Header, result.Content);

            // Code 0 is the only result that is returned; every other path below throws.
            if (response.StatusCode == 0)
            {
                return response;
            }
            // HandleRedirect throws on both of its paths, so code 2 never reaches the checks after
            // it.
            if (response.StatusCode == 2)
            {
                HandleRedirect(response);
            }
            if (response.StatusCode == 1)
            {
                throw new UnauthorizedOperationException();
            }
            // The HTTP 401 check runs only when the service code matched none of 0, 1 and 2.
            if(((ServiceResponse)response).StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedOperationException();
            }
            if (response.StatusCode == 17)
            {
                throw new AccountTemporaryBlockedException();
            }
            // Codes 12 and 13 both map to InvalidCredentialsException. Any unlisted code, for
            // example 5, ends in SSOUnexpectedErrorException, whose message is formatted from the
            // service code, the Header value and the HTTP status.
            if (response.StatusCode == 12)
            {
                throw new InvalidCredentialsException();
            }
            if (response.StatusCode == 13)
            {
                throw new InvalidCredentialsException();
            }
            throw new SSOUnexpectedErrorException(String.Format(StringDecoder.GetString63(), response.StatusCode, response.Header, ((ServiceResponse)response).StatusCode));

        }

        /// <summary>
        /// Handle redirect.
        /// </summary>
        /// <param name="response">response.</param>
        private static void HandleRedirect(ServiceError response)
        {
            // Only an exact match of the value under the decoded key gives RidExpiredException. A
            // missing key or any other value gives UnauthorizedOperationException, so this method
            // never returns normally.
            if(response.Content.ContainsKey(StringDecoder.GetString64()) && response.Content[StringDecoder.GetString64()] == StringDecoder.GetString65())
            {
                throw new RidExpiredException();
            }
            throw new UnauthorizedOperationException();
        }
    }
}
