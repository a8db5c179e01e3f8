/*
 * Article identification extended with a list of stock rows. It adds a copy constructor used by
 * DeepCopy to duplicate lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Article.Implementation
{
    public class ArticleIdentificationStock : ArticleIdentification
    {
        public ArticleIdentificationStock() { }

        /// <summary>
        /// Copies identification fields one by one. A field added to the base class must also be
        /// copied here, or copies will lose it.
        /// </summary>
        public ArticleIdentificationStock(ArticleIdentificationStock item)
        {
            ArticleCode = item.ArticleCode;
            ArticleId = item.ArticleId;
            ArticleName = item.ArticleName;
            Email = item.Email;
            EAN = item.EAN;
            OfferCode = item.OfferCode;
            IsArchive = item.IsArchive;
            IsClosing = item.IsClosing;
            IsActive = item.IsActive;
            WarehouseLocalizationId = item.WarehouseLocalizationId;
            WarehouseLocalizationQuantityMin = item.WarehouseLocalizationQuantityMin;
            WarehouseLocalizationQuantityMax = item.WarehouseLocalizationQuantityMax;
            AvailabilityType = item.AvailabilityType;
            // ToList gives the copy its own list, so adding or removing entries leaves the source
            // alone, but both lists share the same Stock objects. A null list stays null.
            this.StockList = item.StockList?.ToList();
        }

        public List<Stock> StockList { get; set; }
    }
}
