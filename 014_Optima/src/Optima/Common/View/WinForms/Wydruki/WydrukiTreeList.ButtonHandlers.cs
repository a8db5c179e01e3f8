/*
 * Controls a progress bar and a status label and routes the class's button clicks to other methods
 * of the same class. The helpers have one of two effects on the same progressBar field: show it
 * with Position reset to 0, or hide it. Each On…Clicked handler only forwards to another method,
 * so the target, not the handler's name, decides what a click does.
 */
using System;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {
        #region Metody

        /// <summary>
        /// Position goes back to 0 after the bar is shown, so a new run starts from an empty bar.
        /// StartProgressBar, ResetProgressBar and PrepareProgressBar perform the same two steps.
        /// </summary>
        private void ShowProgressBar()
        {
            progressBar.Visible = true;
            progressBar.Position = 0;
        }

        /// <summary>
        /// Only hides the bar and leaves Position as it is until the next show resets it.
        /// StopProgressBar and ConcealProgressBar do the same.
        /// </summary>
        private void HideProgressBar()
        {
            progressBar.Visible = false;
        }

        private void ResetProgressBar()
        {
            progressBar.Visible = true;
            progressBar.Position = 0;
        }

        /// <summary>
        /// Refresh followed by Update repaints the label at once, so it disappears even if the UI
        /// thread stays busy before it returns to the message loop.
        /// </summary>
        void HideStatusLabel()
        {
            statusLabel.Visible = false;
            statusLabel.Refresh();
            statusLabel.Update();
        }

        private void StartProgressBar()
        {
            progressBar.Visible = true;
            progressBar.Position = 0;
        }

        private void StopProgressBar()
        {
            progressBar.Visible = false;
        }

        private void OnAddClicked(object sender, EventArgs e) => Dodaj(sender, e);

        private void OnEditClicked(object sender, EventArgs e) => OtworzOknoEdycji(sender, e);

        /// <summary>
        /// A click here goes to RaiseDeleteRequested with the same sender and arguments.
        /// </summary>
        private void OnShowPreview(object sender, EventArgs e) => RaiseDeleteRequested(sender, e);

        private void OnConnectClicked(object sender, EventArgs e) => Podlacz(sender, e);

        private void OnDisconnectClicked(object sender, EventArgs e) => OdlaczZaznaczony(sender, e);

        private void OnPrintClicked(object sender, EventArgs e) => MoveUpSelected(sender, e);

        private void OnExportClicked(object sender, EventArgs e) => MoveDownSelected(sender, e);

        private void OnRefreshClicked(object sender, EventArgs e) => ToggleDefaultConnection(sender, e);

        private void OnSortClicked(object sender, EventArgs e) => ToggleDefaultOperation(sender, e);

        /// <summary>
        /// This is the only handler that drops sender and e, because EdytujWarunekPodlaczenia is
        /// called with no arguments.
        /// </summary>
        private void OnCloseClicked(object sender, EventArgs e) => EdytujWarunekPodlaczenia();

        private void OnDataChangedClicked(object sender, EventArgs e) => RaiseDataChanged(sender, e);

        private void OnGroupClicked(object sender, EventArgs e) => OpenSearchWindow(sender, e);

        private void OnSelectAllClicked(object sender, EventArgs e) => SearchFromFocused(sender, e);

        private void OnCollapseAllClicked(object sender, EventArgs e) => CollapseAllNodes(sender, e);

        private void OnPasteClicked(object sender, EventArgs e) => ExpandAllNodes(sender, e);

        private void OnDeleteClicked(object sender, EventArgs e) => ExpandExceptGroups(sender, e);

        private void OnMoveUpClicked(object sender, EventArgs e) => ExpandExceptContexts(sender, e);

        private void OnMoveDownClicked(object sender, EventArgs e) => SetFirstArchiveCopy(sender, e);

        private void OnPageSetupClicked(object sender, EventArgs e) => SetSecondArchiveCopy(sender, e);

        private void OnClearArchiveCopyClicked(object sender, EventArgs e) => ClearArchiveCopy(sender, e);

        private void OnHelpClicked(object sender, EventArgs e) => SetPdfSignature(sender, e);

        private void OnOptionsClicked(object sender, EventArgs e) => ClearPdfSignature(sender, e);

        /// <summary>
        /// Same effect as ShowProgressBar: the bar becomes visible with Position 0.
        /// </summary>
        private void PrepareProgressBar()
        {
            progressBar.Visible = true;
            progressBar.Position = 0;
        }

        /// <summary>
        /// Same effect as HideProgressBar.
        /// </summary>
        private void ConcealProgressBar()
        {
            progressBar.Visible = false;
        }
        #endregion
    }
}
