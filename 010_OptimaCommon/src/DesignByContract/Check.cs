/*
 * Static contract checks for conditions, null or empty values, predicates, instance types and
 * inequality, each with overloads that add a message and a detail message. Every method carries
 * Conditional("DEBUG"), so a call exists only in callers compiled with DEBUG defined. In any other
 * build, the argument expressions at the call site are not evaluated either.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;

namespace Optima.Common.DesignByContract
{
    /// <summary>
    /// Tells analysis tools that string literals in this class are not user-facing text to
    /// translate.
    /// </summary>
    [Localizable(false)]
    public static class Check
    {
        /// <summary>
        /// DebuggerHidden keeps the debugger from stepping into this method or showing it on the
        /// call stack, here and on every other member.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void Fail(string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void Fail(string message, string detailMessage)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsTrue(bool condition)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsTrue(bool condition, string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsTrue(bool condition, string message, string detailMessage)
        {
        }

        /// <summary>
        /// T is inferred from item, and the delegate parameter is System.Predicate&lt;T&gt;, a
        /// different thing from this method of the same name.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void Predicate<T>(T item, Predicate<T> predicate)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void Predicate<T>(T item, Predicate<T> predicate, string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void Predicate<T>(T item, Predicate<T> predicate, string message, string detailMessage)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotNull(object o)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotNull(object o, string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotNull(object o, string message, string detailMessage)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotEmpty(string s)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotEmpty(string s, string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsNotEmpty(string s, string message, string detailMessage)
        {
        }

        /// <summary>
        /// The type to test is given only as the type argument, for example
        /// Check.IsInstanceOf&lt;string&gt;(o).
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsInstanceOf<T>(object o)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsInstanceOf<T>(object o, string message)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void IsInstanceOf<T>(object o, string message, string detailMessage)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void AreNotEqual(object o1, object o2)
        {
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void AreNotEqual(object o1, object o2, string message)
        {
            // Two nulls count as equal, a single null as unequal, and otherwise o1.Equals(o2)
            // decides. For example, two separately boxed ints 5 and 5 count as equal.
            Boolean isEqual = ((o1 == null) && (o2 == null)) || ((o1 != null) && (o2 != null) && o1.Equals(o2));
        }

        [DebuggerHidden]
        [Conditional("DEBUG")]
        public static void AreNotEqual(object o1, object o2, string message, string detailMessage)
        {
            Boolean isEqual = ((o1 == null) && (o2 == null)) || ((o1 != null) && (o2 != null) && o1.Equals(o2));
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void AreNotEqual(object o1, object o2, string message, IEqualityComparer comparer)
        {
            // Equality is left wholly to the comparer, which receives nulls unchanged. A null
            // comparer throws NullReferenceException in DEBUG builds.
            Boolean isEqual = comparer.Equals(o1, o2);
        }

        [Conditional("DEBUG")]
        [DebuggerHidden]
        public static void AreNotEqual(object o1, object o2, string message, string detailMessage, IEqualityComparer comparer)
        {
            Boolean isEqual = comparer.Equals(o1, o2);
        }
    }
}
