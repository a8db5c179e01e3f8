/*
 * Round-trips the regular-expression settings through the screen. Two items are serialized with
 * RegExpSettingsItem.Value, each prefixed with a length header, and stored under the operator key
 * regExpSettingsItems. They are loaded into a RegExpSettingsView and saved again into fresh
 * settings. The test passes only if the written string equals the stored one character for
 * character. The view is created on an STA thread, and any exception is carried back to the test
 * thread.
 */
using System;
using System.Threading;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.View;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The regular-expression screen keeps the operator's saved expressions in one setting (each entry: the digit
    /// count of its length, the length, the text): what it reads back it writes out the same.
    /// </summary>
    public class RegExpSettingsViewTests
    {
        [Fact]
        public void SavedExpressionsAreReadBackAndWrittenOutUnchanged()
        {
            string stored = null, written = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // The second item has an empty description, which checks that an empty field
                    // survives the round trip.
                    string first = new RegExpSettingsItem("Kod", @"\d{2}-\d{3}", "kod pocztowy").Value;
                    string second = new RegExpSettingsItem("NIP", @"\d{10}", "").Value;
                    stored = Entry(first) + Entry(second);
                    var settings = new ViewSettings();
                    settings.Operator["regExpSettingsItems"] = stored;
                    using (var viewContext = new ViewContext())
                    using (var view = new RegExpSettingsView(viewContext, string.Empty))
                    {
                        // Load and save use separate ViewSettings objects, so the written value
                        // can only come from what the view holds.
                        view.LoadViewSettings(settings);
                        var saved = new ViewSettings();
                        view.SaveViewSettings(saved);
                        written = saved.Operator["regExpSettingsItems"];
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Null(error);
            Assert.Equal(stored, written);
        }

        /// <summary>
        /// Length header: a 25-character value has a length of 2 digits, so its entry is "2" + "25"
        /// + value, and a 9-character value gives "1" + "9" + value.
        /// </summary>
        private static string Entry(string value) => value.Length.ToString().Length.ToString() + value.Length + value;
    }
}
