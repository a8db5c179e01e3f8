/*
 * List view over a CDNBase collection. It raises data, data-source, load and collection-changed
 * events, exposes the current item and accepts a write-only DataSource. It also acts as a
 * changeable session view and lets other session views register with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View
{
    public interface IComListView : IListView, IChangeableSessionView, ICanTrackSession
    {
        event EventHandler DataChanged;
        event EventHandler<DataSourceEventArgs> DataSourceChanged;
        event EventHandler<DataSourceEventArgs> LoadData;
        event EventHandler CollectionChanged;

        CDNBase.ICollection Collection { get; set; }

        object CurrentItem { get; }

        Object DataSource { set; }
        
        void ReloadDataSource();
        void ReloadDataSource(bool keepPosition, bool keepSelection);

        void SetAddedItemByIndex(int index);
        void SetCurrentItemByIndex(int index);
        /// <summary>
        /// COM failures are passed to the view as the COMException object itself.
        /// </summary>
        void OnComError(COMException exception);

        /// <summary>
        /// Indicate that windows should update Collection on CollectionChanged event.
        /// </summary>
        bool UpdateControlOriginalCollection { get; set; }
    }
}
