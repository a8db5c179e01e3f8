/*
 * Read-only support that reports the read-only state held before customization and lets
 * customization set read-only on its own.
 */
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizationReadOnlySupport : IReadOnlySupport
    {
        bool ReadOnlyBeforeCustomization { get; }
        void SetReadOnlyByCustomization(bool value);
    }
}
