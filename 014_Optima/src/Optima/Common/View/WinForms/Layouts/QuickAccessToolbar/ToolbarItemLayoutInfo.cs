/*
 * Holds one toolbar item's XML text, its id and number, and the absolute positions of the item and
 * of its number digits in the enclosing layout. SetNumber rewrites the digits inside the item
 * text, while OffsetLayout and Assign only move the stored positions. The enclosing
 * ToolbarLayoutInfo is left to copy the text back.
 */
using System.Globalization;

namespace Optima.Common.View.WinForms.Layouts.QuickAccessToolbar
{
	public class ToolbarItemLayoutInfo
	{
		private string m_itemLayout;
		private readonly int m_id;
		private int m_startIndex;
		private int m_numberStartIndex;
		private int m_number;

		public ToolbarItemLayoutInfo(string itemLayout, int id, int startIndex, int numberStartIndex, int number)
		{
			m_itemLayout = itemLayout;
			m_id = id;
			m_startIndex = startIndex;
			m_numberStartIndex = numberStartIndex;
			m_number = number;
		}

		public string ItemLayout { get { return m_itemLayout; } }
		public int Id { get { return m_id; } }
		public int StartIndex { get { return m_startIndex; } }
		public int Number { get { return m_number; } }
		public void Assign(ToolbarItemLayoutInfo otherItem)
		{
			SetNumber(otherItem.Number);
			int offset = otherItem.StartIndex - m_startIndex;
			OffsetLayout(offset);
		}

		public void OffsetLayout(int offset)
		{
			m_startIndex += offset;
			m_numberStartIndex += offset;
		}

		public void SetNumber(int newNumber)
		{
			if (newNumber == Number)
				return;

			string oldStr = Number.ToString(CultureInfo.InvariantCulture);
			string newStr = newNumber.ToString(CultureInfo.InvariantCulture);
			// The difference of the two positions locates the digits inside the item text;
			// renumbering Item9 to 10 replaces one character with two.
			int startingIndex = m_numberStartIndex - m_startIndex;
			m_itemLayout = m_itemLayout.Remove(startingIndex, oldStr.Length);
			m_itemLayout = m_itemLayout.Insert(startingIndex, newStr);
			m_number = newNumber;
		}
	}
}
