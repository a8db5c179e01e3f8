using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using Xunit;

namespace Optima.Tests.WinFormsViews
{
    /// <summary>The view-settings export as the start joins it (ApplicationInitializer.CreateViewManager): a list's
    /// stored layout is written to a file and read back.</summary>
    public class ViewSettingsExportTests
    {
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        private class Start : ApplicationInitializer<RootForm>
        {
            protected override RootForm CreateMainView => null;

            public ViewContext Join(ViewContext context)
            {
                viewContext = context;
                CreateViewManager(new ViewTypeRegistry());
                return viewContext;
            }
        }

        [Fact]
        public void AListsLayoutIsExportedToAFileAndReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "h34-layout-" + Guid.NewGuid() + ".xml");
            using (var context = new Start().Join(new ViewContext()))
            {
                var layout = new ViewSettings();
                layout.PersistedControl["uxList"] = "<columns><uxViewValue width=\"120\"/></columns>";
                context.ViewManager.ViewSettingsRepository.Add(ViewId.LookupKolejkaSQLWaluty, layout);

                Assert.True(ViewSettingsStorage.ExportViewSettings(path));

                var readBack = new ViewSettingsRepositoryFake();
                new ViewSettingsStorage().Load(path, null, readBack, new ViewSettingsCreator(), new GlobalSettings());
                var loaded = (IViewSettingsPersistedCollections)readBack.Find(ViewId.LookupKolejkaSQLWaluty, null);
                Assert.Equal("<columns><uxViewValue width=\"120\"/></columns>", loaded.PersistedControl["uxList"]);
            }
            File.Delete(path);
        }
    }
}
