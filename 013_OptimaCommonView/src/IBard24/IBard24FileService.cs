/*
 * Adds file editing to IBard24FileServiceBase. EditFile opens a file through a FileViewer, and
 * when that viewer's process exits the service raises EditProcessExited with itself as the sender.
 * Subscribers are kept in an EventHandlerList under a private static key.
 */
using System;
using System.ComponentModel;
using Optima.Common.Logic.IBard24;
using Optima.Common.View.Logistyka;

namespace Optima.Common.View.IBard24
{
    public class IBard24FileService : IBard24FileServiceBase
    {
        /// <summary>
        /// Identity-only key that indexes the handler list.
        /// </summary>
        private static readonly object EditProcessExitedEvent = new object();

        private readonly EventHandlerList _events = new EventHandlerList();

        protected EventHandlerList Events
        {
            get { return _events; }
        }

        public event EventHandler<EventArgs> EditProcessExited
        {
            add { Events.AddHandler(EditProcessExitedEvent, value); }
            remove { Events.RemoveHandler(EditProcessExitedEvent, value); }
        }

        public void EditFile(string fileName)
        {
            FileViewer fileViewer = new FileViewer();
            // Hooked up before OpenForEdit starts the process. Each call uses a new viewer, so
            // every edit raises the event on its own.
            fileViewer.ProcessExited += fileViewer_ProcessExited;
            fileViewer.OpenForEdit(fileName);
        }

        void fileViewer_ProcessExited(object sender, EventArgs e)
        {
            // Reads the combined delegate at raise time; with no subscribers it is null and
            // nothing is raised.
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>)Events[EditProcessExitedEvent];
            if (handler != null)
                handler(this, e);
        }
    }
}
