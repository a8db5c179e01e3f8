/*
 * Converts a function ID such as "FN188" or "fn188" into an AiAssistantCommandType by checking the
 * prefix case-insensitively, dropping its two letters and casting the parsed number.
 */
using System;

namespace Optima.Common.Logic.AiAssistant
{
    public static class AiAssistantCommandTypeHelper
    {
        public static AiAssistantCommandType FromIdString(string functionAcronym)
        {
            if (!functionAcronym.ToUpper().StartsWith("FN"))
            {
                throw new ArgumentException("Invalid function ID format: " + functionAcronym);
            }

            // Non-numeric text after the prefix makes Int32.Parse throw; any parsed number is cast
            // even when the enum names no such value.
            return (AiAssistantCommandType)Int32.Parse(functionAcronym.Substring(2));
        }
    }
}
