/*
 * Prints one grid cell into a DevExpress print document. The constructor keeps the same print info
 * twice: once as the base GridViewPrintInfo and once cast to PrintableGridViewPrintInfo. PrintCell
 * gathers the cell's value, display text, appearance and alignment and asks the cell's repository
 * item for a brick. It then centers the brick vertically, optionally wraps it with a row image,
 * updates merge state and sets borders before drawing it at the given rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using GridViews;
using GridViewInfos;
using GridPrintInfos;

namespace GridCellPrinting
{
    class GridCellPrinter
    {
        DevExpress.XtraGrid.Views.Printing.GridViewPrintInfo gridPrintInfo;
        PrintableGridViewPrintInfo ViewPrintInfo;

        internal GridCellPrinter(DevExpress.XtraGrid.Views.Printing.GridViewPrintInfo
                           a)
        {
            gridPrintInfo = null;
            ViewPrintInfo = null;

            gridPrintInfo = a;
            ViewPrintInfo = (PrintableGridViewPrintInfo)a;
        }

        /// <summary>
        /// Parameter a is the row handle used for the repository item, value and display-text
        /// lookups. Parameter c is the target rectangle on the print graph.
        /// </summary>
        internal void PrintCell(int a, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo b, Rectangle c)    // DrawCell
        {
            PrintableGridView document = (PrintableGridView)gridPrintInfo.View;
            Optima.Common.View.WinForms.Controls.IGridColumn wrapper = (Optima.Common.View.WinForms.Controls.IGridColumn)b.ColumnInfo.Column;
            // The row image comes from the control's MainView, not from the view being printed.
            PrintableGridView documentView = (PrintableGridView)gridPrintInfo.View.GridControl.MainView;

            Image xpoRowImage = documentView.GetRowCellCustomImage(b.RowHandle, b.Column.AbsoluteIndex);

            PrintableGridViewInfo viewInfo = (PrintableGridViewInfo)ViewPrintInfo.ViewViewInfo;
            viewInfo.InternalUpdateCellAppearanceCore(b); // wymusza obliczenie koloru ReadOnly
            document.GetRowCellDefaultAlignment(b.RowHandle, b.ColumnInfo.Column, wrapper.DefaultValueAlignment);
            DevExpress.XtraEditors.Repository.RepositoryItem repositoryItem = document.GetRowCellRepositoryItem(a, b.ColumnInfo.Column);
            Object editValue = GetViewCellValue(a, b);
            DevExpress.XtraEditors.PrintCellHelperInfo info = new DevExpress.XtraEditors.PrintCellHelperInfo(
                        ViewPrintInfo.LineColor,
                        gridPrintInfo.PS,
                        editValue,
                        b.Appearance,
                        gridPrintInfo.View.GetRowCellDisplayText(a, b.ColumnInfo.Column),
                        c,
                        gridPrintInfo.Graph,
                        document.GetRowCellDefaultAlignment(a, b.Column, b.Appearance.HAlignment),
                        gridPrintInfo.View.OptionsPrint.PrintHorzLines,
                        gridPrintInfo.View.OptionsPrint.PrintVertLines,
                        b.ColumnInfo.Column.DisplayFormat.FormatString
                        );

            IVisualBrick brick = repositoryItem.GetBrick(info);
            // Only the vertical line alignment changes here, so the horizontal alignment taken
            // from info is kept.
            brick.Style.StringFormat = brick.Style.StringFormat.ChangeLineAlignment(StringAlignment.Center);
            // When an image exists, the returned panel replaces brick, so the steps below act on
            // the panel.
            if (xpoRowImage != null) brick = IconBrick(brick, xpoRowImage, info.Rectangle);

            if (ViewPrintInfo.AllowProcessMergedInfo)
            {
                brick.Rect = c;
                ViewPrintInfo.UpdateMergedStatus(b, (VisualBrick)brick);
            }

            // This runs after IconBrick, so it sets the outer panel's borders. The inner bricks
            // keep the partial sides IconBrick gave them.
            brick.Sides = GetSides();
            gridPrintInfo.Graph.DrawBrick(brick, c);
        }

        /// <summary>
        /// With both print options on, all four sides are set. With neither on, the result is None.
        /// </summary>
        private BorderSide GetSides()
        {
            BorderSide result = BorderSide.None;

            if (gridPrintInfo.View.OptionsPrint.PrintHorzLines) result |= BorderSide.Top | BorderSide.Bottom;
            if (gridPrintInfo.View.OptionsPrint.PrintVertLines) result |= BorderSide.Left | BorderSide.Right;

            return result;
        }

        /// <summary>
        /// Example: for a 16x16 image in a 100x20 cell, the image brick is (0,0,16,20) with top
        /// padding (20-16)/2=2, and the text brick is (16,0,84,20). The inner edges get no border,
        /// so no line separates the image from the text.
        /// </summary>
        private IVisualBrick IconBrick(IVisualBrick brick, Image xpoImage, Rectangle rectangle)
        {
            IPanelBrick panelBrick = new PanelBrick();
            IImageBrick xpoImageBrick = new ImageBrick();
            xpoImageBrick.BackColor = Color.White;
            xpoImageBrick.Image = xpoImage;
            xpoImageBrick.SizeMode = ImageSizeMode.Normal;
            xpoImageBrick.Rect = new RectangleF(0, 0, xpoImage.Width, rectangle.Height);
            xpoImageBrick.Padding = new PaddingInfo(0, 0, (rectangle.Height - xpoImage.Height) / 2, 0);
            xpoImageBrick.Sides = BorderSide.Left | BorderSide.Bottom | BorderSide.Top;
            panelBrick.Bricks.Add(xpoImageBrick);

            brick.Rect = new RectangleF(xpoImage.Width, 0, rectangle.Width - xpoImage.Width, rectangle.Height);
            brick.Sides = BorderSide.Right | BorderSide.Bottom | BorderSide.Top;
            panelBrick.Bricks.Add(brick);

            return panelBrick;
        }

        /// <summary>
        /// For a Custom format type, the formatted display text is passed as the edit value instead
        /// of the raw cell value.
        /// </summary>
        private object GetViewCellValue(int a, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo b)
        {
            if (b.Column.DisplayFormat.FormatType == DevExpress.Utils.FormatType.Custom)
                return gridPrintInfo.View.GetRowCellDisplayText(a, b.Column);
            else
                return gridPrintInfo.View.GetRowCellValue(a, b.ColumnInfo.Column);
        }
    }
}
