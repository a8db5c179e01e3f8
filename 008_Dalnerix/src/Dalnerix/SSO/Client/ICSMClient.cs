using System;
using System.Runtime.InteropServices;
using Dalnerix.SSO.Client.Communication.Responses.CSM;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace Dalnerix.SSO.Client
{
    /// <summary>
    /// CSM error codes
    /// </summary>
    public static class CSMResponseCodes
    {
        /// <summary>
        /// These are codes reported by the service and read through GetLastErrorCode; they are
        /// distinct from the -1 that means no error information was returned.
        /// </summary>
        public const int UserNotFound = 3;
        public const int SessionExpired = 15;
        public const int InvalidFormat = 40;
        public const int UnexpectedError = 500;
    }

    /// <summary>
    /// The Guid here must stay equal to ICSMClientGuid in InterfaceGuids, or COM registration and
    /// the constant drift apart.
    /// </summary>
    [ComVisibleAttribute(true)]
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E21")]
    public interface ICSMClient
    {
        /// <summary>
        /// Gets all RID's of domain to which the current user is logged
        /// </summary>
        /// <returns>Comma separated username@domain</returns>
        /// <exception cref="CSMClientException" />
        string GetRid();

        /// <summary>
        /// Retrieves full profile of user
        /// </summary>
        /// <param name="rid">If null, default rid will be assumed</param>
        /// <exception cref="CSMClientException" />
        IProfile GetProfile(ISSOSessionParameters sessionParameters, string rid);

        /// <summary>
        /// Retrieves user profile and it's avatar of pre-defined size.
        /// </summary>
        /// <remarks>
        /// Returned resource if enriched with LastModified information
        /// which should be remembered and passed as a parameter to the next call.
        /// In case the lastModified date is the same as avatar creation date
        /// the avatar will not be retrieved in order to reduce bandwidth consumption.
        /// </remarks>
        /// <param name="avatarSize">One of: 40, 60, 128, 150, 256</param>
        /// <exception cref="CSMClientException" />
        IAvatar GetAvatar(string ssoUserHash, int avatarSize);

        /// <summary>
        /// Retrieves user profile and it's avatar of pre-defined size.
        /// 
        /// Returned resource if enriched with LastModified information
        /// which should be remembered and passed as a parameter to the next call.
        /// In case the lastModified date is the same as avatar creation date
        /// the avatar will not be retrieved in order to reduce bandwidth consumption.
        /// </summary>
        /// <param name="avatarSize">One of: 40, 60, 128, 150, 256</param>
        /// <param name="lastModified">Indicates if a file was updated after last call</param>
        /// <exception cref="CSMClientException" />
        IAvatar GetAvatar(string ssoUserHash, int avatarSize, DateTime lastModified);

        /// <summary>
        /// Retrieves avatar of pre-defined size.
        /// 
        /// Returned resource is enriched with LastModified information
        /// which should be remembered and passed as a parameter to the next call.
        /// 
        /// In case the lastModified date is the same as avatar creation date
        /// the avatar will not be retrieved in order to reduce bandwidth consumption.
        /// </summary>
        /// <param name="avatarSize">One of: 40, 60, 128, 150, 256</param>
        /// <exception cref="CSMClientException" />
        IAvatar GetAvatar(ISSOSessionParameters sessionParameters, int avatarSize);

        /// <summary>
        /// Retrieves avatar of pre-defined size.
        /// 
        /// Returned resource if enriched with LastModified information
        /// which should be remembered and passed as a parameter to the next call.
        /// 
        /// In case the lastModified date is the same as avatar creation date
        /// the avatar will not be retrieved in order to reduce bandwidth consumption.
        /// </summary>
        /// <param name="avatarSize">One of: 40, 60, 128, 150, 256</param>
        /// <param name="lastModified">Indicates if a file was updated after last call</param>
        /// <exception cref="CSMClientException" />
        IAvatar GetAvatar(ISSOSessionParameters sessionParameters, int avatarSize, DateTime lastModified);

        /// <summary>
        /// Updates user profile with image.
        /// Maximum image size is 256x256.
        /// 
        /// Image should contain transparent background
        /// due to resizing to smaller formats.
        /// </summary>
        /// <param name="rid">Set to null, if current user profile should be updated</param>
        /// <param name="avatar">Image file</param>
        /// <exception cref="CSMClientException" />
        void SetAvatar(ISSOSessionParameters sessionParameters, string rid, byte[] avatar);

        /// <summary>
        /// Removes user profile image.
        /// </summary>
        /// <param name="rid">If null, current user profile will be updated</param>
        /// <exception cref="CSMClientException" />
        void DeleteAvatar(ISSOSessionParameters sessionParameters, string rid);

        /// <summary>
        /// Gets CSM specific error code.
        /// -1 indicates lack of error information in response, otherwise >= 0.
        /// </summary>
        int GetLastErrorCode();

        /// <summary>
        /// Gets CSM specific error message.
        /// Could be an empty string in case of lack of error information in response.
        /// </summary>
        string GetLastErrorMessage();
    }
}
