/*
 * Holds the avatar sizes accepted by the size-checking GetAvatar overload.
 */
using System.Collections.Generic;

namespace AutoLogonTokens
{
    static class AvatarSizes
    {
        public static readonly List<int> AllowedAvatarSizes = new List<int>()
        {
            38,48,96,256
        };
    }
}
