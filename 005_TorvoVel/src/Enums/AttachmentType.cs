/*
 * Flags enum with no named values, so any value comes from casting an integer.
 */
using System;

namespace TorvoVel.Enums
{
    [Flags]
    public enum AttachmentType
    {
    }
}
