/*
 * Builds single HTML table header and data cells, inserting text and style as given. An empty
 * style gives a bare "<td>", and nowrap adds the nowrap attribute to "<th>".
 */
using System.ComponentModel;
namespace Optima.Common.Helpers
{
    public class HtmlHelper
    {
        [Localizable(false)]
        public static string TableHeader(string text, bool nowrap = false)
        {
            string nowrapText = nowrap ? " nowrap" : string.Empty;
            return "<th" + nowrapText + ">" + text + "</th>";
        }
        [Localizable(false)]
        public static string TableCell(string text, string style = "")
        {
            string styleText = style.IsNullOrEmpty() ? string.Empty : " style='" + style + "'";
            return "<td" + styleText + ">" + text + "</td>";
        }
    }
}
