/*
 * Wraps a list of order source files, each in its own response object, and reports whether any
 * orders were produced. A null input leaves the list null, and HasOrders treats null and empty the
 * same way.
 */
using TorvoVel.Document.DocumentOrder.Implementation;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Document.Order.Implementation
{
    public class GetDocumentOrderListResponse : IGetDocumentOrderListResponse
    {

        /// <summary>
        /// Leaves GetDocumentOrderResponseList null, so HasOrders is false until a list is
        /// assigned.
        /// </summary>
        public GetDocumentOrderListResponse()
        {
        }

        /// <summary>
        /// Each path becomes one response with only DocumentOrderSourceFile set, in input order.
        /// For example, two paths give two entries. A null array leaves the list null.
        /// </summary>
        public GetDocumentOrderListResponse(string[] documentOrderSourceFileArray)
        {
            if (documentOrderSourceFileArray != null)
            {
                this.GetDocumentOrderResponseList = documentOrderSourceFileArray.Select(f => new GetDocumentOrderResponse() { DocumentOrderSourceFile = f }).ToList<IGetDocumentOrderResponse>();
            }
        }

        /// <summary>
        /// Same mapping as the array overload, for a List input.
        /// </summary>
        public GetDocumentOrderListResponse(List<string> documentOrderSourceFileList)
        {
            if (documentOrderSourceFileList != null)
            {
                this.GetDocumentOrderResponseList = documentOrderSourceFileList.Select(f => new GetDocumentOrderResponse() { DocumentOrderSourceFile = f }).ToList<IGetDocumentOrderResponse>();
            }
        }

        public IList<IGetDocumentOrderResponse> GetDocumentOrderResponseList { get; set; }

        /// <summary>
        /// False when the list is null or empty, so callers need no separate null check.
        /// </summary>
        public bool HasOrders => this.GetDocumentOrderResponseList != null && this.GetDocumentOrderResponseList.Any();
    }
}
