using System;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.View.WinForms;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The log's event list (013 Log) posts its change notices through the window's invoker: a change reaches the
    /// list's handler once, in the window's message loop.
    /// </summary>
    public class SyncrhonizedBindingListTests
    {
        [Fact]
        public void ChangePostedThroughTheControlInvokerReachesTheHandlerOnce()
        {
            using (var form = new Form())
            {
                var list = new SyncrhonizedBindingList<string>(new ControlThreadInvoker(form));
                int changes = 0;
                list.ListChanged += (sender, e) => changes++;
                System.Threading.Timer closer = null;
                form.Shown += (sender, e) =>
                {
                    list.Add("info");
                    closer = new System.Threading.Timer(state => form.BeginInvoke((Action)form.Close), null, 1000, Timeout.Infinite);
                };

                Application.Run(form);

                Assert.Equal(1, changes);
            }
        }
    }
}
