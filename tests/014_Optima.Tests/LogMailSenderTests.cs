using System;
using System.Reflection;
using Optima.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The log mail's body: the problem description the user typed, then the client's data.
    /// </summary>
    public class LogMailSenderTests
    {
        [Fact]
        public void BodyKeepsADescriptionWithCurlyBraces()
        {
            // The body Send builds from the text of the description dialog (OpisProblemuView.Opis).
            MethodInfo createBody = typeof(LogMailSender).GetMethod("CreateBody", BindingFlags.NonPublic | BindingFlags.Static);

            var body = (string)createBody.Invoke(null, new object[] { "Wydruk {0} pokazuje } zamiast kwoty" });

            Assert.StartsWith("Wydruk {0} pokazuje } zamiast kwoty\r\n\r\n", body);
        }
    }
}
