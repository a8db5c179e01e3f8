/*
 * Describes a failed permissions upload: partner id, fault type and message.
 */
namespace AdeClient
{
    public class PermissionsUploadError
    {
        public int PartnerID { get; set; }

        public string ErrorType { get; set; }

        public string ErrorMessage { get; set; }
    }
}
