/*
 * Connects managed handlers to a COM object's outgoing event interface. The provider holds its
 * container only weakly and looks up the connection point by interface id. It tracks the sink
 * helpers in a list, and each helper carries the cookie that identifies its connection. Cleanup
 * runs from Dispose or the finalizer, unadvises each tracked sink and releases the connection
 * point.
 */
using System;
using System.Runtime.InteropServices;

namespace FenleTro
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IOptimaSmsEvents_SinkHelper : _IOptimaSmsEvents
    {
        /// <summary>
        /// Holds the connection cookie passed to Unadvise in Cleanup, and it stays 0 until set.
        /// </summary>
        public int m_dwCookie;

        internal _IOptimaSmsEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IOptimaSmsEvents_EventProvider : _IOptimaSmsEvents_Event, IDisposable
    {
        private WeakReference m_wkConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The 16 bytes form the interface id passed to FindConnectionPoint.
            Guid guid = new Guid(new byte[16] { 0xec, 0x7c, 0x5f, 0x87, 0xef, 0x5b, 0x04, 0x4c, 0xb6, 0x88, 0x8f, 0x39, 0x61, 0xa8, 0xdb, 0x41 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref guid, out connectionPoint);
            m_ConnectionPoint = connectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _IOptimaSmsEvents_EventProvider(object container)
        {
            // A WeakReference lets the COM container be collected even while this provider is
            // alive.
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container);
        }

        public void Dispose()
        {
            Cleanup();
            // Cleanup has already run, so finalization is suppressed to skip a second pass.
            GC.SuppressFinalize(this);
        }

        ~_IOptimaSmsEvents_EventProvider()
        {
            Cleanup();
        }

        /// <summary>Unadvises every sink still connected and releases the connection point.</summary>
        private void Cleanup()
        {
            // A null connection point means Init never ran or Cleanup already finished. Returning
            // here avoids touching the list, which Init creates.
            if (m_ConnectionPoint == null)
                return;
            foreach (_IOptimaSmsEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            m_aEventSinkHelpers.Clear();
            // Releases this wrapper's reference to the COM connection point, and the field is
            // nulled so later Cleanup calls return early.
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
