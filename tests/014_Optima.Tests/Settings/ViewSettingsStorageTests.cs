/*
 * Saves one view's settings through ViewSettingsStorage to a temporary XML file, loads the file
 * into an empty fake repository, and compares the location and size. A finally block removes the
 * file whether or not the asserts pass.
 */
using System;
using System.Drawing;
using System.IO;
using Optima.Common.View;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The operator's view settings exported to a file (ViewSettingsStorage, as the start's export does) and read back.
    /// </summary>
    public class ViewSettingsStorageTests
    {
        [Fact]
        public void SavedViewPositionAndSizeAreReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "h4-views-" + Guid.NewGuid() + ".xml");
            try
            {
                var saved = new ViewSettingsRepositoryFake();
                // Position (10,20) and size 300×400 under ViewId.Default are the values expected
                // after loading.
                saved.Add(ViewId.Default, new ViewSettings(new Point(10, 20), new Size(300, 400), false));
                var storage = new ViewSettingsStorage();
                storage.Save(path, null, saved, new GlobalSettings());

                var loaded = new ViewSettingsRepositoryFake();
                // Load fills the fresh repository using the settings objects that the
                // ViewSettingsCreator builds.
                storage.Load(path, null, loaded, new ViewSettingsCreator(), new GlobalSettings());

                // Find is given the same null second argument that Save and Load received.
                IViewSettings view = loaded.Find(ViewId.Default, null);
                Assert.Equal(new Point(10, 20), view.Location);
                Assert.Equal(new Size(300, 400), view.Size);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
