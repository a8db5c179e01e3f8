using System.Collections.Generic;
using System.Reflection;
using Moq;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Wydruki;
using Optima.Common.View.Wydruki;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The printout editor over the program's context on the configuration database of 013's tests: its password
    /// button opens the edit-protection dialog modally, and the password the user enters there and saves becomes the
    /// printout's password.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class EdycjaWydrukuViewTests
    {
        [Fact]
        public void PasswordSavedInTheProtectionDialogIsStored()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            Wydruk printout = null;
            EdycjaAnalizyViewTests.SavePasswordInProtectionDialog(viewContext =>
            {
                // A new user printout, not protected yet (made over the signed-in context, as its repository needs).
                printout = new Wydruk();
                var view = new EdycjaWydrukuView(viewContext, new PrintoutsContextEventArgs(new Mock<IPrintingView>().Object), null);
                // Handed to the view and its presenter as Init hands it (Init itself goes on to the dynamic variables
                // and the company stamp, which need the company database).
                typeof(EdycjaWydrukuView).GetField("printout", field).SetValue(view, printout);
                var presenter = (EdycjaWydrukuPresenter)typeof(EdycjaWydrukuView).GetField("presenter", field).GetValue(view);
                presenter.Init(printout, null, new Dictionary<string, DynamicVariable>(), new List<object>(), null, 0, 0);
                return view;
            }, "OnPasswordButtonClick", "tajne");

            Assert.False(string.IsNullOrEmpty(printout.Haslo), "the password was not stored");
        }
    }
}
