/*
 * Holds a settable list of IGetGroupResponse items; the list starts null.
 */
using System.Collections.Generic;

namespace TorvoVel.Groups
{
    public class IGetGroupListResponse
    {
        public IList<IGetGroupResponse> GetGroupResponseList { get; set; }
    }
}
