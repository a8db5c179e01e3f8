/*
 * Packs a scope bit, the shared Kind value and a type into one 32-bit header word.
 */
using System;

namespace AutoLogonTokens
{
    internal static class HeaderFlags
    {
        public static uint Compose(uint scope, uint type)
        {
            return (scope << 31) | (Kind << 16) | type;
        }
        public static uint None = 0;
        public static uint Version = 1;
        public static uint Kind = 4;
    }
}
