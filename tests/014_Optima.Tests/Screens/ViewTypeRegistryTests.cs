/*
 * Checks ViewTypeRegistry, which maps ViewId values to factories returning screen types and,
 * through the Procedure attribute on those types, to ProcedureId values in both directions.
 * Registrations are made between BeginInit and EndInit, and later indexer assignments change or
 * remove an entry. The tests cover the view, procedure and type round trip and the view found for
 * a message procedure. They also cover removal by assigning null, refusal of a type that is not an
 * IView, and a screen type with no Procedure attribute.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Xunit;

namespace Optima.Tests.WinFormsScreens
{
    /// <summary>
    /// The registry the start fills (CommonViewInit.RegisterViews) and through which screens are opened by ViewId
    /// and found for a procedure (it is the context's ProcedureViewConverter).
    /// </summary>
    public class ViewTypeRegistryTests
    {
        /// <summary>
        /// The smallest Form that is also an IView. Its events are declared but never raised.
        /// </summary>
        private class Screen : Form, IView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
        }

        /// <summary>
        /// The attribute ties this type, and so the view registered with it, to ResumeLogin, which
        /// GetViewId and GetProcedureId then report.
        /// </summary>
        [Procedure(ProcedureId.ResumeLogin)]
        private class LoginScreen : Screen
        {
        }

        [Procedure(ProcedureId.MsgPrinted)]
        private class PrintedMessageScreen : Screen
        {
        }

        /// <summary>
        /// Registers two screens, under LoginView and OpeList, inside BeginInit/EndInit and returns
        /// the registry ready for lookups.
        /// </summary>
        private static ViewTypeRegistry Registry()
        {
            var registry = new ViewTypeRegistry();
            registry.BeginInit();
            // Each entry is a factory returning the type, not the type itself.
            registry[ViewId.LoginView] = () => typeof(LoginScreen);
            registry[ViewId.OpeList] = () => typeof(PrintedMessageScreen);
            registry.EndInit();
            return registry;
        }

        [Fact]
        public void ProcedureOfARegisteredScreenLeadsToItsViewAndBack()
        {
            ViewTypeRegistry registry = Registry();

            Assert.Equal(ViewId.LoginView, registry.GetViewId(ProcedureId.ResumeLogin));
            Assert.Equal(ProcedureId.ResumeLogin, registry.GetProcedureId(ViewId.LoginView));
            Assert.Equal(typeof(LoginScreen), registry.GetType(ViewId.LoginView));
            // A printed-success message is shown by the view of the printed message.
            Assert.Equal(ViewId.OpeList, registry.GetViewIdForShowViewMessage(ProcedureId.MsgPrintedSuccess));
        }

        [Fact]
        public void UnregisteredScreenIsNoLongerFoundAndANonViewTypeIsRefused()
        {
            ViewTypeRegistry registry = Registry();
            Assert.Equal(ViewId.LoginView, registry.GetViewId(ProcedureId.ResumeLogin));

            // Assigning null removes the entry: GetType then throws ArgumentException, and the
            // procedure lookup falls back to ViewId 0.
            registry[ViewId.LoginView] = null;

            Assert.Throws<ArgumentException>(() => registry.GetType(ViewId.LoginView));
            Assert.Equal((ViewId)0, registry.GetViewId(ProcedureId.ResumeLogin));

            // Assigning a plain Form does not throw. The refusal comes only when the type is
            // resolved through GetType.
            registry[ViewId.LoginView] = () => typeof(Form);
            Assert.Throws<ArgumentException>(() => registry.GetType(ViewId.LoginView));
        }

        [Fact]
        public void ScreenWithoutProcedureLeavesTheDefaultProcedureOnViewZero()
        {
            ViewTypeRegistry registry = Registry();
            // Registered after EndInit, with a type that has no Procedure attribute.
            registry[ViewId.MacrosListView] = () => typeof(Screen);

            Assert.Equal(typeof(Screen), registry.GetType(ViewId.MacrosListView));
            // With no attribute, the procedure comes back as the default value 0.
            Assert.Equal((ProcedureId)0, registry.GetProcedureId(ViewId.MacrosListView));
            // EndInit links the default procedure to view 0, and resolving the screen keeps that link.
            Assert.Equal((ViewId)0, registry.GetViewId((ProcedureId)0));
        }
    }
}
