/*
 * Declares an empty class with no members or behavior.
 */
using Optima.Common.Logic.DataReaders;

namespace ReservedCommands
{
    class ReservedCommand
    {
    }
}
