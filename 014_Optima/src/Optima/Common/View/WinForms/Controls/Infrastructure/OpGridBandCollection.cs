using OpGridBand = Priteno.Common.View.WinForms.Controls.OpGridBand;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using DevExpress.XtraGrid.Views.BandedGrid;

    /// <summary>
    /// Класс реализующий коллекцию группы столбцов табличной части сетки.
    /// </summary>
    public class OpGridBandCollection : GridBandCollection
    {
        /// <summary>
        /// Создает коллекцию группы столбцов табличной части сетки.
        /// </summary>
        /// <param name="view">Объект представления сетки.</param>
        /// <param name="ownerBand">Владелец коллекции.</param>
        public OpGridBandCollection(BandedGridView view, GridBand ownerBand) 
            : base(view, ownerBand)
        {
        }

        /// <summary>
        /// Создает экземпляр <see cref="DevExpress.XtraGrid.Views.BandedGrid.GridBand"/>
        /// </summary>
        /// <returns>Экземпляр <see cref="DevExpress.XtraGrid.Views.BandedGrid.GridBand"/></returns>
        public override GridBand CreateBand()
        {
            // Bands created through this collection are OpGridBand instead of plain GridBand, so
            // child bands added through it share the derived type.
            return new OpGridBand();
        }
    }
}
