/*
 * A mutable carrier of scan request input: document ids, scanned text, user, locations, quantity
 * and mode flags. It has no logic. Nullable members can be left unset to mean "not supplied", and
 * DocumentIdList starts as null rather than as an empty list.
 */
using System.Collections.Generic;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
    public class DocumentStorageScanParam : IDocumentStorageScanParam
    {
        public int DocumentStorageId { get; set; }
        public int DocumentStorageTypeId { get; set; }
        /// <summary>
        /// Not initialized here, so callers must assign a list before adding ids.
        /// </summary>
        public List<System.Tuple<int, int>> DocumentIdList { get; set; }
        public string ScanText { get; set; }
        public int UserId { get; set; }
        public int PackingNumber { get; set; }
        public int? SourceWarehouseLocationId { get; set; }
        public int? DestinationWarehouseLocationId { get; set; }
        public decimal? Quantity { get; set; }
        public int? DocumentStorageItemId { get; set; }
        public bool ReturnDestinationWarehouseLocationId { get; set; }
        public int? UserScanMode { get; set; }
        public int? ArticleId { get; set; }
        public int? StackMode { get; set; }
        public int? ContextWarehouseId { get; set; }
        public int? ArticleLotId { get; set; }
        public bool ForceCodeProcedure { get; set; }
        public int? ExecutionScanId { get; set; }

        public bool ShowResult { get; set; }
    }
}
