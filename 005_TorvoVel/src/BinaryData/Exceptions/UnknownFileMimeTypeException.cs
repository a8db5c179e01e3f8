/*
 * Defines an exception whose message quotes both a file extension with no known MIME type and the
 * file name, each wrapped in single quotes.
 */
namespace TorvoVel.BinaryData.Exceptions
{
    [System.Serializable]
    public class UnknownFileMimeTypeException : System.Exception
    {
        public UnknownFileMimeTypeException(string fileExtension, string filename)
            : base("Unknown MIME type for file extension: '" + fileExtension + "', Filename='" + filename + "'")
        { }

        /// <summary>
        /// Serialization constructor that rebuilds the exception from SerializationInfo when it is
        /// deserialized.
        /// </summary>
        protected UnknownFileMimeTypeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
