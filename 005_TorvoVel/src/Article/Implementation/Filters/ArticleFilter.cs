/*
 * Article query filter implementing IArticleFilter and IDataFilterSpecification. It only holds
 * values. Most criteria pair a value with a boolean Specified flag, because value types such as
 * int default to zero and cannot signal "not set" alone. Criteria cover article identity, code,
 * EAN and lot, reservation document and item ids, warehouse, localization and region exclusions,
 * source ids and request id. Offset, FetchLength, OrderByString, ReturnTotalCount and TopResult
 * are nullable paging and ordering settings.
 */
using TorvoVel.Infrastructure.DataFilter;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation.Filters
{
    public class ArticleFilter : IArticleFilter, IDataFilterSpecification
    {
        public int ArticleId { get; set; }

        public bool ArticleIdSpecified { get; set; }

        public int ForeignId { get; set; }

        public bool ForeignIdIsSpecified { get; set; }

        public string SearchForText { get; set; }

        /// <summary>
        /// The collection is paired with ArticleIdInIsSpecified, so a null or empty list alone does
        /// not state whether the criterion applies.
        /// </summary>
        public IEnumerable<int> ArticleIdIn { get; set; }

        public bool ArticleIdInIsSpecified { get; set; }

        public bool LotEnabled { get; set; }

        public bool LotEnabledIsSpecified { get; set; }

        public bool CodeIsSpecified { get; set; }

        public string Code { get; set; }
        public int DocumentStorageItemHeaderId { get; set; }
        public bool DocumentStorageItemHeaderIdIsSpecified { get; set; }
        public int DocumentStorageId { get; set; }
        public bool DocumentStorageIdIsSpecified { get; set; }
        /// <summary>
        /// Dokument, z którego będzie brany stan w rezerwacji. Powinien być ZEW
        /// </summary>
        public int DocumentStorageSourceDocumentStorageId { get; set; }
        /// <summary>
        /// Dokument, z którego będzie brany stan w rezerwacji. Powinien być ZEW
        /// </summary>
        public bool DocumentStorageSourceDocumentStorageIdIsSpecified { get; set; }
        public int DocumentStorageItemId { get; set; }
        public bool DocumentStorageItemIdIsSpecified { get; set; }
        /// <summary>
        /// The exclusion lists carry their own flags. The flag for WarehouseRegionIdNotIn is
        /// declared here, apart from the list further down.
        /// </summary>
        public IEnumerable<int> WarehouseLocalizationIdNotIn { get; set; }
        public bool WarehouseLocalizationIdNotInIsSpecified { get; set; }
        public bool WarehouseRegionIdNotInIsSpecified { get; set; }
        public IEnumerable<int> WarehouseIdNotIn { get; set; }

        public bool WarehouseIdNotInIsSpecified { get; set; }

        /// <summary>
        /// IsVirtualWarehouse is a bool, so false is a real value. The IsSpecified flag tells it
        /// apart from "not filtered".
        /// </summary>
        public bool IsVirtualWarehouse { get; set; }
        public bool IsVirtualWarehouseIsSpecified { get; set; }

        public int WarehouseId { get; set; }
        public bool WarehouseIdIsSpecified { get; set; }

        public IEnumerable<int> WarehouseRegionIdNotIn { get; set; }

        public bool IgnorePackingAndAssemblingLocalizations { get; set; }

        /// <summary>
        /// A combined flag for WarehouseId and IsVirtualWarehouse together, kept apart from their
        /// individual flags.
        /// </summary>
        public bool WarehouseIdAndIsVirtualWarehouseAreSpecified { get; set; }

        /// <summary>
        /// SearchForText and SearchForTextExact have no IsSpecified flag, unlike most criteria
        /// here.
        /// </summary>
        public bool SearchForTextExact { get; set; }

        public string EAN { get; set; }

        public bool EANIsSpecified { get; set; }

        /// <summary>
        /// SourceId is nullable and still has a flag, and SourceIdIn holds nullable ids with its
        /// own flag.
        /// </summary>
        public int? SourceId { get; set; }

        public bool SourceIdIsSpecified { get; set; }

        public List<int?> SourceIdIn { get; set; }

        public bool SourceIdInIsSpecified { get; set; }

        public string RequestId { get; set; }

        public bool RequestIdIsSpecified { get; set; }

        public int? Offset { get; set; }

        public int? FetchLength { get; set; }

        public string OrderByString { get; set; }

        public bool? ReturnTotalCount { get; set; }

        public int? TopResult { get; set; }
    }
}
