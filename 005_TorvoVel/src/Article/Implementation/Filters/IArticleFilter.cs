using System.Collections.Generic;

namespace TorvoVel.Article.Implementation.Filters
{
    /// <summary>
    /// Each filter value counts only when its matching IsSpecified flag is true; the defaults (0,
    /// false, null) filter nothing.
    /// </summary>
    public interface IArticleFilter
    {
        #region article

        int ArticleId { get; set; }

        bool ArticleIdSpecified { get; set; }

        int ForeignId { get; set; }

        bool ForeignIdIsSpecified { get; set; }

        string SearchForText { get; set; }

        IEnumerable<int> ArticleIdIn { get; set; }

        bool ArticleIdInIsSpecified { get; set; }

        bool LotEnabled { get; set; }

        bool LotEnabledIsSpecified { get; set; }

        bool SearchForTextExact { get; set; }

        string EAN { get; set; }

        bool EANIsSpecified { get; set; }

        #endregion article

        #region Code

        bool CodeIsSpecified { get; set; }

        string Code { get; set; }

        #endregion Code

        #region Rereservation

        /// <summary>
        /// id pozycji
        /// </summary>
        int DocumentStorageItemHeaderId { get; set; }

        /// <summary>
        /// id pozycji
        /// </summary>
        bool DocumentStorageItemHeaderIdIsSpecified { get; set; }
        /// <summary>
        /// id dokumentu, zawierającego dane z rezerwacji. Powinien to być ZEW
        /// </summary>
        int DocumentStorageId { get; set; }

        /// <summary>
        /// id dokumentu, zawierającego dane z rezerwacji. Powinien to być ZEW
        /// </summary>
        bool DocumentStorageIdIsSpecified { get; set; }
        /// <summary>
        /// Dokument, z którego będzie brany stan w rezerwacji. Powinien być ZEW
        /// </summary>
        int DocumentStorageSourceDocumentStorageId { get; set; }
        /// <summary>
        /// Dokument, z którego będzie brany stan w rezerwacji. Powinien być ZEW
        /// </summary>
        bool DocumentStorageSourceDocumentStorageIdIsSpecified { get; set; }

        /// <summary>
        /// Used only with DocumentStorageItemIdIsSpecified.
        /// </summary>
        int DocumentStorageItemId { get; set; }
        bool DocumentStorageItemIdIsSpecified { get; set; }

        /// <summary>
        /// Only read when WarehouseLocalizationIdNotInIsSpecified is true.
        /// </summary>
        IEnumerable<int> WarehouseLocalizationIdNotIn { get; set; }

        bool WarehouseLocalizationIdNotInIsSpecified { get; set; }

        bool WarehouseRegionIdNotInIsSpecified { get; set; }

        IEnumerable<int> WarehouseIdNotIn { get; set; }

        bool WarehouseIdNotInIsSpecified { get; set; }

        /// <summary>
        /// Only read when IsVirtualWarehouseIsSpecified is true, since false is also a valid filter
        /// value.
        /// </summary>
        bool IsVirtualWarehouse { get; set; }

        bool IsVirtualWarehouseIsSpecified { get; set; }

        int WarehouseId { get; set; }

        bool WarehouseIdIsSpecified { get; set; }

        /// <summary>
        /// Its flag, WarehouseRegionIdNotInIsSpecified, is declared further up rather than next to
        /// this list.
        /// </summary>
        IEnumerable<int> WarehouseRegionIdNotIn { get; set; }

        bool IgnorePackingAndAssemblingLocalizations { get; set; }

        bool WarehouseIdAndIsVirtualWarehouseAreSpecified { get; set; }

        #endregion Rereservation

        int? SourceId { get; set; }

        bool SourceIdIsSpecified { get; set; }

        /// <summary>
        /// May contain null entries, since the element type is a nullable int.
        /// </summary>
        List<int?> SourceIdIn { get; set; }

        bool SourceIdInIsSpecified { get; set; }


		string RequestId { get; set; }
		bool RequestIdIsSpecified { get; set; }

		int? Offset { get; set; }
		int? FetchLength { get; set; }
		string OrderByString { get; set; }

		bool? ReturnTotalCount { get; set; }

		/// <summary>
		/// TopResult limits the row count separately from Offset and FetchLength paging.
		/// </summary>
		int? TopResult { get; set; }
	}
}
