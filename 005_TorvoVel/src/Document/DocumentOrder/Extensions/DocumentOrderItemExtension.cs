/*
 * Builds a one-line label for an order item from its code, id, EAN and name. Each part is quoted,
 * and its quantity and unit are added after it, for use in messages about that item.
 */
using TorvoVel.Document.Order;
using System;
using System.Linq;
using System.Text;

namespace TorvoVel.Document.DocumentOrder.Extensions
{
    public static class DocumentOrderItemExtension
    {
        public static string HeaderString(this IDocumentOrderItem documentOrderItem)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(documentOrderItem.ArticleCode))
            {
                sb.AppendFormat("Kod '{0}' ", documentOrderItem.ArticleCode);
            }
            if (documentOrderItem.ArticleId.HasValue)
            {
                sb.AppendFormat("Id '{0}' ", documentOrderItem.ArticleId);
            }
            if (!string.IsNullOrWhiteSpace(documentOrderItem.ArticleEan))
            {
                sb.AppendFormat("Ean '{0}' ", documentOrderItem.ArticleEan);
            }
            if (!string.IsNullOrWhiteSpace(documentOrderItem.ArticleName))
            {
                sb.AppendFormat("Nazwa '{0}' ", documentOrderItem.ArticleName);
            }
            // Quantity and unit are added only when ArticleName is set, with "- " before them if
            // an earlier part was written.
            if (!string.IsNullOrWhiteSpace(documentOrderItem.ArticleName))
            {
                if (sb.Length > 0)
                {
                    sb.Append("- ");
                }
                // Quantity and unit are written with no space between them, so 5 and "szt" give
                // "5szt". A null Quantity prints as nothing.
                sb.AppendFormat("{0}{1} ", documentOrderItem.Quantity, documentOrderItem.Unit);
            }
            // Trim removes the trailing space that each part leaves.
            return sb.ToString().Trim();
        }
    }
}
