/*
 * A radio group painter that draws each item only when its OpRadioGroupItemViewInfo reports it
 * visible, or always in design mode. For each drawn item it takes the group's paint appearance,
 * grays the text of items disabled in an enabled group, and applies per-item back and fore
 * colours. It then draws the radio glyph and a focus rectangle widened by one pixel.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>Malarz</summary>
	public class OpRadioGroupPainter : RadioGroupPainter, IBaseEditPainter
	{
		/// <summary>Konstruktor</summary>
		public OpRadioGroupPainter()
		{
		}

		protected override void DrawRadioGroupItems(ControlGraphicsInfoArgs info)
		{
			RadioGroupViewInfo Item = info.ViewInfo as RadioGroupViewInfo;
			// The foreach casts every entry, so ItemsInfo must contain only
			// OpRadioGroupItemViewInfo objects, which OpRadioGroupViewInfo.CreateItemInfo
			// produces.
			foreach (OpRadioGroupItemViewInfo ItemInfo in Item.ItemsInfo)
			{
				// The paint cache is lent only for this item and reset in finally, so the item
				// info does not keep it even if drawing throws.
				ItemInfo.Cache = info.Cache;
				try
				{
					if (ItemInfo.Visible || DesignModeCheck.DesignMode)
					{
						// The appearance is reassigned from the group on every paint, so the
						// overrides below never accumulate across paints.
						ItemInfo.Appearance.Assign(Item.PaintAppearance);
						if (!ItemInfo.Enabled && Item.Enabled)
						{
							ItemInfo.Appearance.ForeColor = SystemColors.GrayText;
						}
						// Color.Empty means no per-item colour, so the group's appearance is used
						// unchanged.
						if ((ItemInfo.Item.BackColor != Color.Empty))
						{
							ItemInfo.Graphics.FillRectangle(new SolidBrush(ItemInfo.Item.BackColor), ItemInfo.Bounds);
						}
						if ((ItemInfo.Item.ForeColor != Color.Empty))
						{
							ItemInfo.Appearance.ForeColor = ItemInfo.Item.ForeColor;
						}
						Item.RadioPainter.DrawObject(ItemInfo);
						if (ItemInfo.Focused)
						{
							DrawFocusRectangle(info, Item, ItemInfo);
						}
					}
				}
				finally
				{
					ItemInfo.Cache = null;
				}
			}
		}
		void DrawFocusRectangle(ControlGraphicsInfoArgs info, RadioGroupViewInfo viewInfo, OpRadioGroupItemViewInfo itemInfo)
		{
			Rectangle r = viewInfo.GetFocusRect(itemInfo);
			// Grows the rectangle by one pixel on each side: (10, 5, 80, 16) becomes (9, 4, 82,
			// 18).
			r.Inflate(1, 1);
			PainterHelper.DrawFocusRectangleCore(this, info, viewInfo, r, true);
		}

		/// <summary>
		/// A public wrapper around the protected base DrawRectangle, provided as the
		/// IBaseEditPainter member.
		/// </summary>
		public void DrawRectangleCore(ControlGraphicsInfoArgs info, Brush brush, Rectangle bounds, int thin)
		{
			DrawRectangle(info, brush, bounds, thin);
		}
	}
}
