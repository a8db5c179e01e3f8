/*
 * Presents an installer package update to the user: a yes/no prompt showing the installed and
 * available versions, download and exit passed straight to the AlbeRio AutoUpdater, and an error
 * box. The interface lets another implementation stand in for these dialogs.
 */
using System.Windows.Forms;
using AlbeRio;
using UpdateAutoUpdater = AlbeRio.AutoUpdater;

namespace MilaTo.Autoupdater
{
    internal interface IPackageUpdateInteraction
    {
        bool Confirm(UpdateInfoEventArgs update);
        bool Download();
        void Exit();
        void ShowError(string message);
    }

    internal sealed class PackageUpdateInteraction : IPackageUpdateInteraction
    {
        /// <summary>
        /// Returns true only when the user picks Yes.
        /// </summary>
        public bool Confirm(UpdateInfoEventArgs update) =>
            MessageBox.Show(
                string.Format("Jest dostępna nowa wersja instalatora {0} -> {1}. Pobrać teraz?",
                    update.InstalledVersion, update.CurrentVersion),
                "Aktualizacja",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes;

        public bool Download() => UpdateAutoUpdater.DownloadUpdate();

        public void Exit() => UpdateAutoUpdater.Exit();

        public void ShowError(string message) =>
            MessageBox.Show(message, "Błąd aktualizacji", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}
