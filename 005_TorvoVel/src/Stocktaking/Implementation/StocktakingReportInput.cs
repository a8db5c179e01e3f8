/*
 * Parameter set for a stocktaking report query: filters by document, location, article and user, a
 * result limit, a status, and ordering flags for each column.
 */
namespace TorvoVel.Stocktaking.Implementation
{
    public class StocktakingReportInput : IStocktakingReportInput
    {
        public int DocumentStorageId { get; set; }

        public string LocalizationEan { get; set; }

        public int? LocalizationId { get; set; }

        public int? ArticleId { get; set; }

        public string ArticleCode { get; set; }

        public string ArticleEan { get; set; }

        public string User { get; set; }

        public int? UserId { get; set; }

        public int? TopResult { get; set; }

        public bool? StockState { get; set; }

        /// <summary>
        /// Each ordering flag is a nullable bool, so a column can be left unset as well as set to
        /// true or false.
        /// </summary>
        public bool? LocalizationEanOrderBy { get; set; }

        public bool? LoginOrderBy { get; set; }

        public bool? ArticleCodeOrderBy { get; set; }

        public bool? ArticleEanOrderBy { get; set; }

        public bool? DifferenceOrderBy { get; set; }

        public bool? StatusOrderBy { get; set; }

        public bool? LastUpdaeDateOrderBy { get; set; }

        public string Status { get; set; }
    }
}
