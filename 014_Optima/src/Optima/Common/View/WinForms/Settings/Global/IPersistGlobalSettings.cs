/*
 * Adds writing values back into GlobalSettings to the apply contract.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public interface IPersistGlobalSettings : IApplyGlobalSettings
    {
        void Persist(GlobalSettings globalSettings);
    }
}
