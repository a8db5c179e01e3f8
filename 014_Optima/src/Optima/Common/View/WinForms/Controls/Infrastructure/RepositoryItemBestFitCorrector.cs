using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Класс, вспомогательный для ViewInfo, которые определяют BestFit (под BestFit понимается автоматический подбор ширины колонки, таким образом, чтобы весь текст в ней уместился).
    /// Перечисленные ViewInfo, как правило, привыкли выдавать BestFit по своему содержимому и без учета колонки грида, поэтому нужно корректировать им данные.
    /// </summary>
    public static class RepositoryItemBestFitCorrector
    {
        /// <summary>
        /// Adds the column image and prefix widths and margins. For example, 80 plus image 16,
        /// margin 4, prefix 20 and margin 2 gives 122. Other items or no column leave the size
        /// unchanged.
        /// </summary>
        public static Size CorrectBestFit(Size bestFit, object repositoryItem)
        {
            if (repositoryItem is IGridColumnRepositoryItem repItem)
            {
                var column = repItem.ColumnForBestFit;
                if (column != null)
                {
                    bestFit.Width += column.CustomImageWidth + column.CustomImageMargin + column.PrefixWidth + column.PrefixMargin;
                }
            }
            return bestFit;
        }
    }
}
