namespace RestApiClient.Communication.Response
{
    /// <summary>
    /// Entity that represents error response from api
    /// </summary>
    internal class ErrorResponse
    {
        /// <summary>
        /// Error code
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public int Code { get; set; }

        /// <summary>
        /// Error message
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }
    }
}
