/*
 * Reads data attached to enum members through reflection and offers lookups between enum values,
 * names and display names. Each attribute getter finds the field whose name is the value's
 * ToString text. It reads the first attribute of one kind from that field and returns null when
 * the member has none. GetEnumByDisplayName is the reverse of GetDisplayName, and GetFlagEnumIds
 * splits an int mask into AttachmentType values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace TorvoVel.Enums.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the first string of the member's first StringValueAttribute, or null when the
        /// value is null, no field has that name, or the member carries no such attribute.
        /// </summary>
        public static string GetStringValue(this System.Enum value)
        {
            var asStringValueAttribs = AsStringValueAttribute(value);

            if (asStringValueAttribs == null || !asStringValueAttribs.Any())
            {
                return null;
            }

            return asStringValueAttribs[0].StringValue;
        }

        /// <summary>
        /// Returns the second string of the first StringValueAttribute; it stays null when the
        /// attribute was built with one argument.
        /// </summary>
        public static string GetStringValue2(this System.Enum value)
        {
            var asStringValueAttribs = AsStringValueAttribute(value);

            if (!asStringValueAttribs.Any())
            {
                return null;
            }

            return asStringValueAttribs[0].StringValue2;
        }

        /// <summary>
        /// Returns the third string, which only the three-argument attribute constructor sets.
        /// </summary>
        public static string GetStringValue3(this System.Enum value)
        {
            var asStringValueAttribs = AsStringValueAttribute(value);

            if (!asStringValueAttribs.Any())
            {
                return null;
            }

            return asStringValueAttribs[0].StringValue3;
        }

        private static TorvoVel.Enums.StringValueAttribute[] AsStringValueAttribute(this System.Enum value)
        {
            // Attributes are read without inheritance, and the null-conditional steps make a null
            // value or an unmatched field name yield a null array.
            return value?.GetType().GetField(value.ToString())?.GetCustomAttributes(
                    typeof(TorvoVel.Enums.StringValueAttribute), false) as TorvoVel.Enums.StringValueAttribute[];
        }

        /// <summary>
        /// Allows enumerating enum values.
        /// </summary>
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Available when enumerating enum values, allows retrieving the enum by display name.
        /// It is the opposite of GetDisplayName.
        /// </summary>
        public static T GetEnumByDisplayName<T>(this string displayName, IEnumerable<T> list) 
        {
            // Linear scan that returns the first item whose DisplayAttribute name equals
            // displayName under ordinal, case-sensitive string equality.
            foreach(T item in list)
            {
                var enumItem = item as System.Enum;

                if(displayName == enumItem.GetDisplayName())
                {
                    return (T)Enum.ToObject(typeof(T), enumItem);
                }
            }

            // For an enum type the default is its zero value, so a miss can't be told apart from a
            // member equal to zero.
            return default(T);
        }

        public static T GetEnumByNameOrThrow<T>(this string name) where T : System.Enum
        {
            // Whitespace-only input is rejected here before trimming, so a trimmed empty name
            // never reaches the loop.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The name cannot be null or empty.", nameof(name));
            }

            // Trim the input name to remove any leading or trailing whitespace.
            name = name.Trim();

            // Enumerate over all enum values.
            foreach (T enm in Enum.GetValues(typeof(T)).Cast<T>())
            {
                // Compare enum names using case-insensitive comparison.
                if (Enum.GetName(typeof(T), enm)?.Equals(name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    // Example: " paid " is trimmed to "paid" and matches a member named Paid; an
                    // unmatched name throws instead of returning a default.
                    return enm; // Return the matching enum value.
                }
            }

            // Throw an exception if no matching enum value is found.
            throw new ArgumentException("No enum value found for name: " + name, nameof(name));
        }

        /// <summary>
        /// Reads the Name of the DisplayAttribute on the first member with the value's name; the
        /// result is null when that attribute is absent.
        /// </summary>
        public static string GetDisplayName(this System.Enum enumValue)
        {
            return enumValue.GetType().GetMember(enumValue.ToString())
                            .First()
                            ?.GetCustomAttribute<DisplayAttribute>()
                            ?.Name;
        }

        public static int? GetOrderValue(this System.Enum value)
        {
            var asOrderValueAttribs = AsOrderValueAttribute(value);

            if (asOrderValueAttribs.Length == 0)
            {
                return null;
            }

            return asOrderValueAttribs[0].OrderIndex;
        }

        /// <summary>
        /// Unlike the string lookup, this and AsIntValueAttribute have no null guards, so value
        /// must name exactly one declared field.
        /// </summary>
        private static TorvoVel.Enums.SortOrderAttribute[] AsOrderValueAttribute(this System.Enum value)
        {
            return value.GetType().GetField(value.ToString()).GetCustomAttributes(
                    typeof(TorvoVel.Enums.SortOrderAttribute), false) as TorvoVel.Enums.SortOrderAttribute[];
        }

        public static int? GetIntValue(this System.Enum value)
        {
            var asIntValueAttribs = AsIntValueAttribute(value);

            if (asIntValueAttribs.Length == 0)
            {
                return null;
            }

            return asIntValueAttribs[0].IntValue;
        }

        private static TorvoVel.Enums.IntValueAttribute[] AsIntValueAttribute(this System.Enum value)
        {
            return value.GetType().GetField(value.ToString()).GetCustomAttributes(
                    typeof(TorvoVel.Enums.IntValueAttribute), false) as TorvoVel.Enums.IntValueAttribute[];
        }

        /// <summary>
        /// Collects every AttachmentType value that shares at least one bit with the mask, in the
        /// order Enum.GetValues gives. Example: with members 1, 2 and 4, a mask of 5 yields [1, 4];
        /// a member equal to zero is never added.
        /// </summary>
        public static List<int> GetFlagEnumIds(int attachmentTypes)
        {
            var result = new List<int>();

            foreach (int n in Enum.GetValues(typeof(AttachmentType)))
            {
                if ((attachmentTypes & n) != 0)
                {
                    result.Add(n);
                }
            }

            return result;
        }
    }
}
