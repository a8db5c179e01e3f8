/*
 * Converts MessageParameters members to the string keys used by MessageParameter, and back.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common
{
    public static class MessageParametersExtensions
    {
        public static string ToStringKey(this MessageParameters parameter)
        {
            var key = parameter.ToString();

            if (parameter.In(MessageParameters.P1, MessageParameters.P2, MessageParameters.P3, MessageParameters.P4))
            {
                // Drops the leading character, so the name "P1" becomes the key "1".
                key = key.Remove(0, 1);
            }

            return key;
        }

        public static MessageParameters FormStringKey(string key)
        {
            // Undoes that removal: a one-character key such as "1" becomes "P1" before Enum.Parse.
            // Enum.Parse throws ArgumentException for a name it cannot match, and a null key fails
            // at key.Length.
            if (key.Length == 1)
            {
                key = "P" + key;
            }

            return (MessageParameters)Enum.Parse(typeof(MessageParameters), key);
        }
    }
}
