/*
 * Holds the static Initialize hook that the connection factory calls when it is constructed.
 */
#pragma warning disable CS0649
#pragma warning disable CS0169
#pragma warning disable CS1591

namespace StartupInitialization
{
    internal class StartupHelper
    {
        internal static void Initialize()
        {
        }
        public StartupHelper()
        {
        }
    }
}
