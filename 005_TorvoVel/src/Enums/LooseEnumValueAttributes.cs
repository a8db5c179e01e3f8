/*
 * Defines three attributes that attach extra data to enum members: an int, a sort index and up to
 * three strings, read back through EnumExtensions and StatusColorExtensions.
 */
using System;

namespace TorvoVel.Enums
{
    public class IntValueAttribute : System.Attribute
    {
        public int IntValue { get; protected set; }

        public IntValueAttribute(int intValue)
        {
            IntValue = intValue;
        }
    }

    public class SortOrderAttribute : System.Attribute
    {
        /// <summary>
        /// Unlike IntValue, OrderIndex can be reassigned publicly after construction.
        /// </summary>
        public int OrderIndex { get; set; }

        public SortOrderAttribute(int orderIndex)
        {
            OrderIndex = orderIndex;
        }
    }

    /// <summary>
    /// StringValueAttribute enables us to have multiple string representations of enums values.
    /// ex. [StringValue("OK", "green")]
    /// </summary>
    public class StringValueAttribute : System.Attribute
    {
        public string StringValue { get; protected set; }
        /// <summary>
        /// StringValue2 stays null under the one-argument constructor, and StringValue3 stays null
        /// under both shorter constructors.
        /// </summary>
        public string StringValue2 { get; protected set; }
        public string StringValue3 { get; protected set; }

        /// <summary>
        /// Only this first string is compared by the lookup in StatusColorExtensions.
        /// </summary>
        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }

        public StringValueAttribute(string value, string value2)
        {
            this.StringValue = value;
            StringValue2 = value2;
        }

        public StringValueAttribute(string value, string value2, string value3)
        {
            this.StringValue = value;
            this.StringValue2 = value2;
            this.StringValue3 = value3;
        }
    }
}   
