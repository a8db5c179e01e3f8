/*
 * Adds nothing to IGetGroupListResponse, from which it inherits the group list.
 */
namespace TorvoVel.Groups.Implementation
{
    public class GetGroupListResponse : IGetGroupListResponse
    {
    }
}
