/*
 * Checks that clicking a menu entry raises an event whose arguments carry the request. One test
 * uses a popup menu item that has a stored parameter. The other uses the mail serial-sending entry
 * built by the banded grid view.
 */
using System;
using System.Linq;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// Menu clicks that tell their subscribers what was asked for.
    /// </summary>
    public class MenuClickEventArgsTests
    {
        /// <summary>
        /// Exposes the item the view builds with GetMailSerialSendingMenuItem, which a subclass can
        /// call.
        /// </summary>
        private class BandedView : OpBandedGridView
        {
            public DXMenuItem MailItem => GetMailSerialSendingMenuItem();
        }

        [Fact]
        public void PopupMenuItemWithAParameterPassesItToTheRequest()
        {
            using (var menu = new OpPopupMenu { ParameterActionEnabled = true })
            {
                var item = new BarButtonItem();
                menu.SetParameter(item, "faktury");
                object requested = null;
                // The arguments are read as ValueEventArgs<object>; any other arguments type
                // leaves requested null, and the assertion fails.
                menu.ParameterActionRequested += (sender, e) => requested = (e as ValueEventArgs<object>)?.Value;

                item.PerformClick();

                Assert.Equal("faktury", requested);
            }
        }

        [Fact]
        public void BandedViewMailMenuEntryNotifiesTheMailSerialSendingSubscriber()
        {
            using (var view = new BandedView())
            {
                MailSerialSendTypeEventArgs sent = null;
                EventHandler<MailSerialSendTypeEventArgs> handler = (sender, e) => sent = e;
                // The event is subscribed by reflection on the interface named IGridViewFacade;
                // Single throws unless the view implements exactly one interface with that name.
                view.GetType().GetInterfaces().Single(i => i.Name == "IGridViewFacade")
                    .GetEvent("MailSerialSendingClick").AddEventHandler(view, handler);

                view.MailItem.GenerateClickEvent();

                Assert.NotNull(sent);
                // This entry asks for personalised e-mail.
                Assert.True(sent.PersonalizedEmail);
            }
        }
    }
}
