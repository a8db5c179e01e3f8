using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Wydruki.EMail;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The macro list of the "insert macro" menu (SMS and e-mail texts), over the program's context on the
    /// configuration database of 013's tests: its SelectedItem is the name of the macro the user picked, which the
    /// menu inserts into the text.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class MacrosListViewTests
    {
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        [Fact]
        public void PickedMacroIsReturnedWhenTwoMacrosShareADescription()
        {
            var messages = new List<string>();
            string selected = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    context.Version = VersionFactory.GetAssemblyFileVersion(); // as the start's LoginService sets it
                    var macros = new Dictionary<string, string> { { "NUMER", "Dokument" }, { "DATA", "Dokument" } };
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        using (var view = new MacrosListView(viewContext, macros))
                        {
                            // The list is filled when the form loads; the user then picks its second row.
                            view.Show();
                            var list = (OpMultiColumnDropDown)view.Controls.Find("uxMacroList", true)[0];
                            list.ItemIndex = 1;
                            selected = view.SelectedItem;
                            view.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            Assert.Null(error);
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
            Assert.Equal("DATA", selected);
        }
    }
}
