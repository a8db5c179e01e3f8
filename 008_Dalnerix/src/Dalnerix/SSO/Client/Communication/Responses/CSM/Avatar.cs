namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class represents the avatar information.
    /// </summary>
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E24")]
    [ComVisible(true)]
    [Obfuscation(Exclude = true)]
    public class Avatar : IAvatar
    {
        /// <summary>
        /// Avatar data.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Last modification time.
        /// </summary>
        public System.DateTime LastModified { get; private set; }

        /// <summary>
        /// Avatar bytes with their modification time; the array is stored as given, not copied.
        /// </summary>
        public Avatar(byte[] data, System.DateTime lastModified)
        {
            this.Data = data;
            this.LastModified = lastModified;
        }
    }
}
