/*
 * File log levels; ConfigFile is -1, below None (0), Basic and Debug.
 */
namespace Optima.Common.Logic.Log
{
    public enum FileLogLevel
    {
        ConfigFile = -1,
        None = 0,
        Basic = 1,
        Debug = 2
    }
}
