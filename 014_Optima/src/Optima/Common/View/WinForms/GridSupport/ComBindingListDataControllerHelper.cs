/*
 * Extends the DevExpress list data controller helper so that reading and writing row values
 * tolerate two COM errors. When the base call throws a COMException whose error code maps to the
 * no-record-found or invalid-cursor-state message, a read returns null and a write is skipped. Any
 * other COM error is rethrown unchanged.
 */
using DevExpress.Data;
using DevExpress.Data.Helpers;
using Optima.Common.Messages;
using System.Runtime.InteropServices;

namespace Optima.Common.View.WinForms.GridSupport {
    public class ComBindingListDataControllerHelper : ListDataControllerHelper {
        public ComBindingListDataControllerHelper(DataControllerBase controller)
            : base(controller) {

        }


        //http://www.devexpress.com/Support/Center/p/Q438363.aspx

        public override object GetRowValue(int listSourceRow, DataColumnInfo columnInfo, OperationCompleted completed, bool userHandler) {
            object result = null;
            try {
                result = base.GetRowValue(listSourceRow, columnInfo, completed, userHandler);
            } catch(COMException ex) {
                // A null message id means the error code has no matching message, and that case
                // falls through to the rethrow.
                var messageId = ex.ErrorCode.ToOptimaMessageId();
                if(messageId != null) {
                    if(messageId == OptimaMessageId.DM_NoRecordFound || messageId == OptimaMessageId.DM_InvalidCursorState) {
                        return null;
                    }
                }
                // A bare throw keeps the original COM stack trace for callers.
                throw;
            }
            return result;
        }

        public override void SetRowValue(int listSourceRow, int column, object val) {
            try {
                base.SetRowValue(listSourceRow, column, val);
            } catch(COMException ex) {
                var messageId = ex.ErrorCode.ToOptimaMessageId();
                if(messageId != null) {
                    if(messageId == OptimaMessageId.DM_NoRecordFound || messageId == OptimaMessageId.DM_InvalidCursorState) {
                        //Eusciamy
                        return;
                    }
                }
                throw;
            }
        }





    }
}
