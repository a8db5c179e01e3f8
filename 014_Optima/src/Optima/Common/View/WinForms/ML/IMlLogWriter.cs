/*
 * Writes usage-log entries about a view, either an action on a control or a shown message. Each
 * kind has two overloads that differ only in how the view is identified: by ViewId or by a plain
 * view name. All four carry the operator strings, the session Guid, the edit mode and the view
 * parameters.
 */
using System;

namespace Optima.Common.View.WinForms.ML
{
    public interface IMlLogWriter
    {
        void WriteAction(string opeGuid, 
            string opeModules, 
            Guid sessionGuid, 
            ViewId viewId,
            string formEditMode,
            string viewParameters, 
            string controlPath, 
            MlLogActions action);

        void WriteAction(string opeGuid,
            string opeModules,
            Guid sessionGuid,
            string viewName,
            string formEditMode,
            string viewParameters,
            string controlPath,
            MlLogActions action);

        /// <summary>
        /// messageId is nullable, so a message with no identifier can still be logged.
        /// </summary>
        void WriteMessage(string opeGuid,
            string opeModules,
            Guid sessionGuid,
            ViewId viewId,
            string formEditMode,
            string viewParameters,
            int? messageId,
            string messageText);

        void WriteMessage(string opeGuid,
            string opeModules,
            Guid sessionGuid,
            string viewName,
            string formEditMode,
            string viewParameters,
            int? messageId,
            string messageText);
    }
}
