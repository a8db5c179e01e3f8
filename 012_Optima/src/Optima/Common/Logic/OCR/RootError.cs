namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// Error returned by the recognition service. The HTTP code and the internal code are kept
    /// apart and can differ.
    /// </summary>
    public class RootError
    {
        // HTTP status code
        public int httpCode { get; set; }

        // Internal error code
        public int internalErrorCode { get; set; }

        // Error message
        public string message { get; set; }

        // URL related to the error
        public string url { get; set; }
    }
}
