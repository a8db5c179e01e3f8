/*
 * Drives the log overview window: it exports the shown log to a text file, switches the view to
 * the detail level when the operator's configured level is above Default, and on close tells a
 * progress log that its views are done. Export goes through LogManager.ExportToFile, either
 * straight to a chosen path or via a temporary file sent to a terminal client.
 */
using System.IO;

using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.View.Presenters;

using Optima.Common.View.Properties;

using Optima.Common.View.ViewResources;

namespace Optima.Common.View.Log
{
    public class LogOverviewPresenter : LogPresenter<ILogOverviewView>
    {
        #region Constructors

        public LogOverviewPresenter(ILogOverviewView view)
            : base(view)
        {

        }

        #endregion

        #region Public methods

        public void ExportToText()
        {
            // The log title, stripped of characters not allowed in file names, is the suggested
            // name.
            string fileName = PathHelper.GetFileNameWithoutInvalidChars(View.Log.Title);
            // For terminal clients the save dialog runs on the client, the log is written to a
            // GUID-named temporary file, sent across and then deleted; an empty name from the
            // dialog means nothing is exported.
            if (Context.OptimaAccess.UseDataFromTerminalClient)
            {
                VirtualChannelHelper.ShowSaveFileDialog(ref fileName, $@"{Properties.Resources.LogOverviewPresenter_Pliki_log}|*.log|{CommonViewResources.allFiles}|*.*");
                if (string.IsNullOrEmpty(fileName) == false)
                {
                    View.WorkCursor = true;
                    
                    string reportPathTemp = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), System.Guid.NewGuid().ToString());
                    Context.LogManager.ExportToFile(View.Log, reportPathTemp);
                    VirtualChannelHelper.SendFile(fileName, reportPathTemp);
                    File.Delete(reportPathTemp);

                    View.WorkCursor = false;
                }
            }
            else
            {
                if (View.AskForPath(ref fileName))
                {
                    View.WorkCursor = true;
                    Context.LogManager.ExportToFile(View.Log, fileName);
                    View.WorkCursor = false;
                }
            }
            
        }
        #endregion

        #region Protected methods

        protected override void LoadEvents(ILog log)
        {
            // The level is set before the base class loads the events into the view.
            if (Context?.LoginData?.Login != null && (LogLevel)Context.LoginData.Login.OperatorParam.KonfigProgressLoga > LogLevel.Default)
            {
                View.OverviewLevel = OverviewLevel.DetailLevel;
            }
            base.LoadEvents(log);
        }
        #endregion

        #region Event handling

        protected override void OnClosed()
        {
            base.OnClosed();
            // A progress log is told OnViewsClosed here; LogProgressPresenter.OnClosed skips that
            // call whenever ShouldShowOverview says an overview follows.
            IProgressLog progress = View.Log as IProgressLog;
            if (progress != null)
            {
                progress.OnViewsClosed();
            }
        }

        #endregion
    }
}
