/*
 * Signals that the sPrint backend exited; ProxyBase's retry path catches it.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration
{
    [Serializable]
    public class BackendExitedException : Exception
    {
        public BackendExitedException()
        {
        }
    }
}
