/*
 * A radio group view info that creates OpRadioGroupItemViewInfo items, which the Op painter needs,
 * and marks them disabled when the group or the item is disabled. It watches the repository item's
 * EditValueChanged event while the selected index is locked, and after the last unlock it
 * recalculates the selection and refreshes the control if the index changed. It also widens the
 * focus rectangle to the item's left edge and passes best-fit sizes through
 * RepositoryItemBestFitCorrector.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>Informacje o wygenerowanym interfejsie</summary>
	public class OpRadioGroupViewInfo : RadioGroupViewInfo
	{
		/// <summary>
		/// editValueChangedWhileLocked records a value change during a lock.
		/// skipNextEditValueChanged makes the handler ignore the first change after
		/// BeginLockSelectedIndex.
		/// </summary>
		bool editValueChangedWhileLocked, skipNextEditValueChanged;
		
		/// <summary>Konstruktor</summary>
		public OpRadioGroupViewInfo(RepositoryItem item)
			: base(item)
		{
			editValueChangedWhileLocked = false;
			skipNextEditValueChanged = false;
			item.EditValueChanged += Item_EditValueChanged;
		}

		/// <summary>Pomija następną aktualizację EditValue</summary>
		public bool SkipNextEditValueChanged { get => skipNextEditValueChanged; set => skipNextEditValueChanged = value; }

		protected override RadioGroupItemViewInfo CreateItemInfo(RadioGroupItem item)
		{
			OpRadioGroupItemViewInfo result = new OpRadioGroupItemViewInfo(item, PaintAppearance);
			if (!Item.Enabled || !item.Enabled)
			{
				result.State = ObjectState.Disabled;
			}
			return result;
		}

		void Item_EditValueChanged(object sender, EventArgs e)
		{
			// Example: BeginLock sets skip, the first change is ignored and clears skip, and a
			// second change while locked sets the flag. The |= keeps the flag true once set.
			if (!SkipNextEditValueChanged)
			{
				editValueChangedWhileLocked |= IsSelectedIndexLocked;
			}
			// Cleared after every change, whether or not that change was skipped.
			SkipNextEditValueChanged = false;
		}

		/// <summary> Blokuje zmianę <see cref = "SelectedIndex" /></summary>
		public override void BeginLockSelectedIndex()
		{
			base.BeginLockSelectedIndex();
			SkipNextEditValueChanged = true;
		}
		/// <summary>Odblokowuje zmianę <see cref="SelectedIndex"/></summary>
		public override void EndLockSelectedIndex()
		{
			base.EndLockSelectedIndex();
			// With nested locks, only the End call that leaves IsSelectedIndexLocked false
			// triggers the recalculation.
			UpdateSelectedIndexAfterUnLock();
		}
		void UpdateSelectedIndexAfterUnLock()
		{
			if (!IsSelectedIndexLocked && editValueChangedWhileLocked)
			{
				editValueChangedWhileLocked = false;
				bool canrecalc = CanRecalcSelectedIndex;
				int selectIndex = SelectedIndex;
				// Recalculation is forced on just for CalcConstants so it may recompute
				// SelectedIndex, and the caller's setting is then restored.
				CanRecalcSelectedIndex = true;
				CalcConstants();
				CanRecalcSelectedIndex = canrecalc;
				// The control is refreshed only when the index actually changed and the item has
				// an owning control.
				if (selectIndex != SelectedIndex && Item.OwnerEdit != null)
				{
					Item.OwnerEdit.Refresh();
				}
			}
		}

		public override Rectangle GetFocusRect(RadioGroupItemViewInfo itemInfo)
		{
			Rectangle result = base.GetFocusRect(itemInfo);
			// Keeps the base Y, height and right edge but starts at the item's left edge. Example:
			// a base X of 20 and width of 50 (right edge 70) with an item X of 4 gives X 4 and
			// width 66.
			return new Rectangle(itemInfo.Bounds.X, result.Y, result.Width + result.X - itemInfo.Bounds.X, result.Height);
		}
		/// <summary>Otrzymuje specjalny rozmiar dla grupy przycisków wyboru</summary>
		public override Size CalcBestFit(Graphics g)
		{
			Size fitSize = base.CalcBestFit(g);
			// The base best-fit size is adjusted using the owning editor.
			fitSize = RepositoryItemBestFitCorrector.CorrectBestFit(fitSize, Owner);
			return fitSize;
		}
	}
}
