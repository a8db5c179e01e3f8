/*
 * Drives AccessionDateArgs.AccessionDateParams from Optima.Common.Logic entirely through
 * reflection. The type is created through its non-public constructor and given its success and
 * failure texts. Its methods are then found by name and argument count and invoked, to check which
 * message Validate returns and how it is filled.
 */
using System;
using System.Reflection;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// AI assistant commands report through FormattedCommandResult: the success text (Label) or the
    /// failure text (Value) is chosen by IsEnabled and its "(n)" placeholders are filled.
    /// </summary>
    public class AiAssistantResultTests
    {
        private static readonly Assembly Logic = Assembly.Load("Optima.Common.Logic");

        /// <summary>
        /// Picks the first instance method, public or not, whose name and parameter count match the
        /// call. Overloads with the same count are not told apart. When nothing matches, a
        /// MissingMethodException names the type and method.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name == method && m.GetParameters().Length == args.Length)
                    return m.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// Label holds the success text and Value holds the failure text. The true argument lets
        /// Activator use a non-public parameterless constructor.
        /// </summary>
        private static object NewResult(string typeName, string success, string failure)
        {
            var result = Activator.CreateInstance(Logic.GetType(typeName, true), true);
            result.GetType().GetProperty("Label").SetValue(result, success);
            result.GetType().GetProperty("Value").SetValue(result, failure);
            return result;
        }

        [Fact]
        public void PpkAccessionResultFillsAcronymAndDateIntoTheChosenMessage()
        {
            var result = NewResult("AccessionDateArgs.AccessionDateParams", "PPK dla (0) od (1)", "Nie ustawiono PPK dla (0) od (1)");
            Call(result, "SetEmployeeAcronym", "KOWALSKI");
            result.GetType().GetProperty("DataOd").SetValue(result, "2024-03-01");

            Assert.True((bool)Call(result, "IsEnabled"));
            Assert.Equal("PPK dla KOWALSKI od 2024-03-01", Call(result, "Validate"));

            // Called with one argument, Call now picks the one-parameter IsEnabled overload.
            // Passing false switches Validate to the failure text with the same values filled in.
            Call(result, "IsEnabled", false);
            Assert.Equal("Nie ustawiono PPK dla KOWALSKI od 2024-03-01", Call(result, "Validate"));
        }

        [Fact]
        public void BracesInTheMessageTextBreakTheFormat()
        {
            // Only "(n)" is turned into a placeholder; a literal brace reaches string.Format.
            var result = NewResult("AccessionDateArgs.AccessionDateParams", "{PPK} (0)", "x");
            Call(result, "SetEmployeeAcronym", "A");
            // Reflection wraps the exception thrown inside Validate in a
            // TargetInvocationException, so the FormatException is read from InnerException.
            var ex = Assert.Throws<TargetInvocationException>(() => Call(result, "Validate"));
            Assert.IsType<FormatException>(ex.InnerException);
        }
    }
}
