/*
 * Edits a serialized toolbar layout in place and keeps every item's stored positions and the item
 * count text in step with it. Items are replaced by id, appended after the last item with the next
 * free number, or removed with higher numbers closed up. Each edit changes the string, shifts the
 * positions of later items by the length difference, then rewrites the count. SetItemsCount shifts
 * every item, so the count must precede all items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Optima.Common.View.WinForms.Layouts.QuickAccessToolbar
{
	public class ToolbarLayoutInfo
	{
		private readonly List<ToolbarItemLayoutInfo> m_items = new List<ToolbarItemLayoutInfo>();
		private string m_layout;
		private readonly int m_itemsCountStartIndex;

		public ToolbarLayoutInfo(string layout, int itemsCountStartIndex)
		{
			m_layout = layout;
			m_itemsCountStartIndex = itemsCountStartIndex;
		}

		public List<ToolbarItemLayoutInfo> Items { get { return m_items; } }
		public string Layout { get { return m_layout; } }

		public void AddOrReplaceItem(ToolbarItemLayoutInfo newItem)
		{
			ToolbarItemLayoutInfo oldItem = GetItemById(newItem.Id);
			if (oldItem != null)
				ReplaceItem(oldItem, newItem);
			else
				AddItem(newItem);
		}

		public void RemoveItem(int itemId)
		{
			ToolbarItemLayoutInfo oldItem = GetItemById(itemId);
			if (oldItem == null)
				return;

			int lengthBeforeReplacement = m_layout.Length;
			// Cuts the item and the whitespace after it, so layoutLengthChange is negative.
			m_layout = m_layout.Substring(0, oldItem.StartIndex) + m_layout.Substring(oldItem.StartIndex + oldItem.ItemLayout.Length).TrimStart();
			int layoutLengthChange = m_layout.Length - lengthBeforeReplacement;

			int index = Items.IndexOf(oldItem);
			Items.RemoveAt(index);
			// Items from the removed index onward move back, and higher numbers drop by one:
			// removing Item2 of Item1..Item3 renames Item3 to Item2.
			for (int i = 0; i < Items.Count; i++)
			{
				ToolbarItemLayoutInfo item = Items[i];
				if (i >= index)
					item.OffsetLayout(layoutLengthChange);

				if (item.Number > oldItem.Number)
				{
					int itemOldLayoutLenght = item.ItemLayout.Length;
					item.SetNumber(item.Number - 1);
					ReplaceItemLayout(item, itemOldLayoutLenght);
				}
			}

			// SetItemsCount expects the count before removal, which is the number still written in
			// the text.
			SetItemsCount(Items.Count + 1);
		}

		public ToolbarItemLayoutInfo GetItemById(int id)
		{
			return Items.Find(item => item.Id == id);
		}

		private void AddItem(ToolbarItemLayoutInfo newItem)
		{
			if (Items.Count == 0)
				throw new InvalidOperationException("This method call is valid only for adding to a non-empty collection.");

			int number = FindNextItemNumber();
			newItem.SetNumber(number);

			ToolbarItemLayoutInfo lastItem = Items[Items.Count - 1];
			int insertIndex = lastItem.StartIndex + lastItem.ItemLayout.Length;
			string insertStr = Environment.NewLine + "    " + newItem.ItemLayout;
			m_layout = m_layout.Insert(insertIndex, insertStr);
			// Moves newItem so its StartIndex points at the inserted item text, past the newline
			// and indent.
			newItem.OffsetLayout(insertIndex + insertStr.Length - newItem.ItemLayout.Length - newItem.StartIndex);

			Items.Add(newItem);
			SetItemsCount(Items.Count - 1);
		}

		private void ReplaceItem(ToolbarItemLayoutInfo oldItem, ToolbarItemLayoutInfo newItem)
		{
			// newItem takes oldItem's number and position before its text replaces oldItem's.
			newItem.Assign(oldItem);

			int index = Items.IndexOf(oldItem);
			Items[index] = newItem;

			ReplaceItemLayout(newItem, oldItem.ItemLayout.Length);
		}

		private void ReplaceItemLayout(ToolbarItemLayoutInfo item, int oldLayoutLenght)
		{
			m_layout = m_layout.Remove(item.StartIndex, oldLayoutLenght);
			m_layout = m_layout.Insert(item.StartIndex, item.ItemLayout);
			int layoutLengthChange = item.ItemLayout.Length - oldLayoutLenght;
			if (layoutLengthChange != 0)
			{
				int index = Items.IndexOf(item);
				for (int i = index + 1; i < Items.Count; i++)
				{
					Items[i].OffsetLayout(layoutLengthChange);
				}
			}
		}

		private int FindNextItemNumber()
		{
			if (Items.Count == 0)
				return 1;

			return Items.Max(item => item.Number) + 1;
		}

		/// <summary>
		/// oldCount must match the digits at m_itemsCountStartIndex; going from 9 to 10 items adds
		/// a character and shifts every item by one.
		/// </summary>
		private void SetItemsCount(int oldCount)
		{
			int newCount = Items.Count;
			string oldStr = oldCount.ToString(CultureInfo.InvariantCulture);
			string newStr = newCount.ToString(CultureInfo.InvariantCulture);
			m_layout = m_layout.Remove(m_itemsCountStartIndex, oldStr.Length);
			m_layout = m_layout.Insert(m_itemsCountStartIndex, newStr);
			int layoutLengthChange = newStr.Length - oldStr.Length;
			if (layoutLengthChange == 0)
				return;

			foreach (ToolbarItemLayoutInfo item in Items)
			{
				item.OffsetLayout(layoutLengthChange);
			}
		}
	}
}
