/*
 * Flags enum of Windows suite features. Each member is a distinct power of two, so several can be
 * combined with bitwise OR and tested separately. None (0) means that no suite is set.
 */
using System;

namespace Optima.Common.Versioning
{
    [Flags]
    public enum OSSuites
    {
        None            = 0,
        SmallBusiness   = 1,
        Enterprise      = 2,
        BackOffice      = 4,
        Communications  = 8,
        Terminal        = 16,
        SmallBusinessRestricted = 32,
        EmbeddedNT      = 64,
        Datacenter      = 128,
        SingleUserTS    = 256,
        Personal        = 512,
        Blade           = 1024,
        EmbeddedRestricted = 2048
    }
}
