/*
 * Login states of a HASP key, numbered from BeforeLogin (0) through Promotion (4).
 */
using Optima.Common.Versioning;
using Optima.Common.Helpers;

namespace Optima.Common.Licensing
{
    public enum HASPState
    {
       BeforeLogin = 0,
       LoginSuccesfull = 1,
       LoginFailed = 2,
       OutDated = 3,
       Promotion = 4
    }
}
