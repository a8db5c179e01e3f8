using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Tests
{
    /// <summary>
    /// Closes ViewContext's modal message window (MessageView) as the user does, so that a test under Xvfb does not
    /// hang on it: a WinForms timer of the thread that makes it (the modal window's own loop runs it too) closes every
    /// message window open at a tick, after handing its texts to <c>closed</c>; a tick with none open runs <c>idle</c>.
    /// </summary>
    public sealed class TestMessageCloser : IDisposable
    {
        private readonly Timer timer;

        public TestMessageCloser(Action<string> closed = null, Action idle = null, int interval = 100)
        {
            timer = new Timer { Interval = interval };
            timer.Tick += (s, e) =>
            {
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageView").ToList();
                foreach (Form message in open)
                {
                    closed?.Invoke(string.Join(" | ", Texts(message)));
                    message.Close();
                }
                if (open.Count == 0)
                    idle?.Invoke();
            };
            timer.Start();
        }

        public void Stop() => timer.Stop();

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>The texts a window shows: its own and its controls', empty ones left out.</summary>
        public static IEnumerable<string> Texts(Control control) =>
            new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts)).Where(t => !string.IsNullOrWhiteSpace(t));
    }
}
