using System.Collections.Generic;
using Moq;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms.Wydruki;
using Optima.Common.View.Wydruki;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The additional function editor over the program's context on the configuration database of 013's tests: its
    /// protect button opens the edit-protection dialog modally, and the password the user enters there and saves
    /// becomes the function's password.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class EdycjaFunkcjiViewTests
    {
        [Fact]
        public void PasswordSavedInTheProtectionDialogIsStored()
        {
            // A new user function, not protected yet (made over the signed-in context, as its repository needs).
            Wydruk function = null;
            EdycjaAnalizyViewTests.SavePasswordInProtectionDialog(viewContext =>
            {
                function = new Wydruk();
                var view = new EdycjaFunkcjiView(viewContext, new PrintoutsContextEventArgs(new Mock<IPrintingView>().Object), null);
                view.Init(function, new Dictionary<string, DynamicVariable>(), new List<object>(), null, null, 0, 0);
                return view;
            }, "uxZabezpiecz_Click", "tajne");

            Assert.False(string.IsNullOrEmpty(function.Haslo), "the password was not stored");
        }
    }
}
