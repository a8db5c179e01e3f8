/*
 * Records exceptions on an order and joins them with the order's free-text description into one
 * readable string. AddDescriptionError appends each message to the error list and keeps the full
 * text of only the latest exception. DescriptionFinal then writes the errors, that stack trace and
 * the description, in that order.
 */
using TorvoVel.Document.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorvoVel.Document.DocumentOrder.Extensions
{
    public static class DocumentOrderExtension
    {
        public static void AddDescriptionError(this IDocumentOrder documentOrder, System.Exception ex)
        {
            // The list is created on first use, so a new order with a null list can still take an
            // error.
            if (documentOrder.DescriptionErrorList == null)
            {
                documentOrder.DescriptionErrorList = new List<string>();
            }
            documentOrder.DescriptionErrorList.Add(ex.Message);
            // This is overwritten on each call, so only the last exception's full text and stack
            // trace are kept.
            documentOrder.DescriptionStackTrace = ex.ToString();
        }

        /// <summary>
        /// Zwraca tekst zawierający zawartość pól Description, DescriptionErrorList i DescriptionStackTrace.
        /// </summary>
        public static string DescriptionFinal(this IDocumentOrder documentOrder)
        {
            StringBuilder sb = new StringBuilder();
            if (documentOrder.DescriptionErrorList != null && documentOrder.DescriptionErrorList.Count > 0)
            {
                sb.Append("BŁĘDY: ");
                sb.AppendLine(string.Join(Environment.NewLine, documentOrder.DescriptionErrorList));
            }

            if (!string.IsNullOrWhiteSpace(documentOrder.DescriptionStackTrace))
            {
                if (sb.Length > 0)
                {
                    // Passing a newline to AppendLine writes two line breaks, which leaves a blank
                    // line between sections.
                    sb.AppendLine(Environment.NewLine);
                }
                sb.Append("ST: ");
                sb.AppendLine(documentOrder.DescriptionStackTrace.Trim());
            }

            if (!string.IsNullOrWhiteSpace(documentOrder.Description))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine(Environment.NewLine);
                }
                sb.AppendLine(documentOrder.Description.Trim());
            }
            // Trim removes the final line break. The result is empty when there are no errors, no
            // stack trace and no description.
            return sb.ToString().Trim();
        }
    }
}
