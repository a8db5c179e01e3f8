/*
 * Exposes whether ImportRejestrowVat is available and a method that shows it.
 */
namespace Optima.Common.View.MainViewInterfaces
{
    public interface IImportRejestrowVatLauncher
    {
        bool ImportRejestrowVatIsAvailable { get; }

        void ShowImportRejestrowVat();
    }
}
