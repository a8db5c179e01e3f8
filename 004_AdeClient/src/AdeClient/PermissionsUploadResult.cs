/*
 * Carries a success flag and, after a failure, the upload error details.
 */
namespace AdeClient
{
    public class PermissionsUploadResult
    {
        public bool Success { get; set; }

        public PermissionsUploadError Error { get; set; }
    }
}
