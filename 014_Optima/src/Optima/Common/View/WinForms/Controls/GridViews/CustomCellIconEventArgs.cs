/*
 * Carries a row handle and grid column to an event handler, which hands back an image through the
 * settable Image property.
 */
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace Optima.Common.View.WinForms.Controls.GridViews;

public class CustomCellIconEventArgs : EventArgs
{
    private readonly int _rowHandle;
    private readonly GridColumn _column;
    private Image _image;

    public CustomCellIconEventArgs(int rowHandle, GridColumn column)
    {
        _rowHandle = rowHandle;
        _column = column;
    }

    public int RowHandle
    {
        get { return _rowHandle; }
    }

    public GridColumn Column
    {
        get { return _column; }
    }

    /// <summary>
    /// Starts as null and stays null unless a handler assigns an image, so readers must allow for
    /// no icon.
    /// </summary>
    public Image Image
    {
        get { return _image; }
        set { _image = value; }
    }
}
