/*
 * Checks that OpCheckBoxModuleExtensionProvider, once given a ModuleCollection, ticks only the
 * boxes whose module, set through SetModule, is in that collection. The provider has a
 * simplified-version box but no full-analyses box.
 */
using Optima.Common;
using Optima.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Components;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The module checkbox provider checks the boxes of the modules it is given.
    /// </summary>
    public class OpCheckBoxModuleExtensionProviderTests
    {
        [Fact]
        public void ModulesAreCheckedWithoutAFullAnalysesCheckBox()
        {
            using (var simplifiedVersion = new OpCheckBox())
            using (var kp = new OpCheckBox())
            using (var hr = new OpCheckBox())
            using (var provider = new OpCheckBoxModuleExtensionProvider { SimplifiedVersionCheckBox = simplifiedVersion })
            {
                provider.SetModule(kp, Module.KP);
                provider.SetModule(hr, Module.HR);

                // Assigning the collection is what updates the boxes, so the modules are linked to
                // them first.
                provider.ModuleCollection = new ModuleCollection(new[] { Module.KP });

                Assert.True(kp.Checked);
                Assert.False(hr.Checked);
            }
        }
    }
}
