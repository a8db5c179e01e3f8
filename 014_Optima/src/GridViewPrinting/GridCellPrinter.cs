/*
 * Draws one grid cell onto the print graph as a DevExpress brick. DrawCell gathers the cell's
 * value, display text, appearance and alignment into a PrintCellHelperInfo, and the cell's
 * repository item turns that into a brick. When the main view supplies a custom image,
 * CombineWithImage places the image beside the brick inside a panel. When merging is enabled, the
 * brick goes to the merged-cell view; its borders then come from the print options before it is
 * drawn. The print info object must also implement IMergedCellsView, and its view info must
 * implement ICellAppearanceUpdater.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using Optima.Common.View.WinForms.Controls;

namespace GridViewPrinting
{
	internal class GridCellPrinter
	{
		private readonly GridViewPrintInfo printInfo;

		private readonly MergedCells.IMergedCellsView mergedCellsView;

		internal GridCellPrinter(GridViewPrintInfo printInfo)
		{
			this.printInfo = printInfo;
			// This cast throws InvalidCastException if the print info does not implement
			// IMergedCellsView, so the mismatch shows up at construction rather than while
			// drawing.
			mergedCellsView = (MergedCells.IMergedCellsView)printInfo;
		}

		internal void DrawCell(int rowHandle, GridCellInfo cell, Rectangle bounds)
		{
			GridViewContracts.IGridViewFacade gridView = (GridViewContracts.IGridViewFacade)printInfo.View;
			IGridColumn gridColumn = (IGridColumn)cell.ColumnInfo.Column;
			GridViewContracts.IGridViewFacade mainView = (GridViewContracts.IGridViewFacade)printInfo.View.GridControl.MainView;
			// The custom image is looked up on the grid control's main view, keyed by the cell's
			// own row handle and absolute column index.
			Image rowCellCustomImage = mainView.GetRowCellCustomImage(cell.RowHandle, cell.Column.AbsoluteIndex);
			CellAppearance.ICellAppearanceUpdater appearanceUpdater = (CellAppearance.ICellAppearanceUpdater)mergedCellsView.ViewViewInfo;
			// The appearance is refreshed before cell.Appearance is read into the helper info
			// below, so the brick gets the updated colours and alignment.
			appearanceUpdater.InternalUpdateCellAppearanceCore(cell);
			gridView.GetRowCellDefaultAlignment(cell.RowHandle, cell.ColumnInfo.Column, gridColumn.DefaultValueAlignment);
			RepositoryItem rowCellRepositoryItem = gridView.GetRowCellRepositoryItem(rowHandle, cell.ColumnInfo.Column);
			object cellValue = GetCellValue(rowHandle, cell);
			PrintCellHelperInfo info = new PrintCellHelperInfo(mergedCellsView.LineColor, printInfo.PrintingSystemBase, cellValue, cell.Appearance, printInfo.View.GetRowCellDisplayText(rowHandle, cell.ColumnInfo.Column), bounds, printInfo.Graph, gridView.GetRowCellDefaultAlignment(rowHandle, cell.Column, cell.Appearance.HAlignment), printInfo.View.OptionsPrint.PrintHorzLines, printInfo.View.OptionsPrint.PrintVertLines, cell.ColumnInfo.Column.DisplayFormat.FormatString);
			VisualBrick visualBrick = rowCellRepositoryItem.GetBrick(info);
			// Only the vertical alignment is changed to centre; the horizontal alignment from the
			// helper info is kept.
			visualBrick.Style.StringFormat = visualBrick.Style.StringFormat.ChangeLineAlignment(StringAlignment.Center);
			if (rowCellCustomImage != null)
			{
				visualBrick = (VisualBrick)CombineWithImage(visualBrick, rowCellCustomImage, info.Rectangle);
			}
			if (mergedCellsView.AllowProcessMergedInfo)
			{
				// The rectangle is set before UpdateMergedStatus, so the merged-cell logic sees
				// the cell's final print bounds.
				visualBrick.Rect = bounds;
				mergedCellsView.UpdateMergedStatus(cell, visualBrick);
			}
			// This runs after any image combining, so these sides override the sides on the outer
			// panel.
			visualBrick.Sides = GetBorderSides();
			printInfo.Graph.DrawBrick(visualBrick, bounds);
		}

		/// <summary>
		/// With both options on, the result is all four sides. With only vertical lines it is Left
		/// and Right, and with neither it is None.
		/// </summary>
		private BorderSide GetBorderSides()
		{
			BorderSide borderSide = BorderSide.None;
			if (printInfo.View.OptionsPrint.PrintHorzLines)
			{
				borderSide |= BorderSide.Top | BorderSide.Bottom;
			}
			if (printInfo.View.OptionsPrint.PrintVertLines)
			{
				borderSide |= BorderSide.Left | BorderSide.Right;
			}
			return borderSide;
		}

		/// <summary>
		/// Take 100x20 bounds and a 16x12 image: the image brick is 16 wide and 20 high with top
		/// padding (20-12)/2 = 4. The text brick then starts at x = 16 with width 84.
		/// </summary>
		private IVisualBrick CombineWithImage(IVisualBrick brick, Image image, Rectangle bounds)
		{
			IPanelBrick panelBrick = new PanelBrick();
			IImageBrick imageBrick = new ImageBrick();
			imageBrick.BackColor = Color.White;
			imageBrick.Image = image;
			imageBrick.SizeMode = ImageSizeMode.Normal;
			imageBrick.Rect = new RectangleF(0f, 0f, image.Width, bounds.Height);
			imageBrick.Padding = new PaddingInfo(0, 0, (bounds.Height - image.Height) / 2, 0);
			imageBrick.Sides = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
			panelBrick.Bricks.Add(imageBrick);
			brick.Rect = new RectangleF(image.Width, 0f, bounds.Width - image.Width, bounds.Height);
			brick.Sides = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
			panelBrick.Bricks.Add(brick);
			return panelBrick;
		}

		/// <summary>
		/// With a Custom format type, the formatted display text is returned, so the brick prints
		/// the string instead of formatting the raw value again.
		/// </summary>
		private object GetCellValue(int rowHandle, GridCellInfo cell)
		{
			if (cell.Column.DisplayFormat.FormatType == FormatType.Custom)
			{
				return printInfo.View.GetRowCellDisplayText(rowHandle, cell.Column);
			}
			return printInfo.View.GetRowCellValue(rowHandle, cell.ColumnInfo.Column);
		}
	}
}
