/*
 * Locates, without changing the text, the parts of a serialized toolbar layout that later edits
 * need. Parse finds the ItemLinks tag, its end through the inherited depth scan, and the digits of
 * its value attribute. ParseItems then searches '<property name="Item' tags up to that end and
 * turns each numbered one into a ToolbarItemLayoutInfo with its text, ItemId and offsets into the
 * full layout. A null result means the block, an item's end or an item's id was not found.
 */
using System;
using System.Linq;
using System.Text;

namespace Optima.Common.View.WinForms.Layouts.QuickAccessToolbar
{
	public class QuickAccessToolbarLayoutParser : DevExpressLayoutParser
	{
		public ToolbarLayoutInfo Parse(string layout)
		{
			int itemsMarkerStartIndex = layout.IndexOf("<property name=\"ItemLinks\"", StringComparison.Ordinal);
			int itemsEndMarkerIndex = FindXmlEndMarker(layout, itemsMarkerStartIndex);
			int itemsCountStartIndex = FindItemsCountNumberStartIndex(layout, itemsMarkerStartIndex);
			ToolbarLayoutInfo result = ParseItems(layout, itemsCountStartIndex, itemsMarkerStartIndex, itemsEndMarkerIndex);
			return result;
		}

		private ToolbarLayoutInfo ParseItems(string layout, int itemsCountStartIndex, int itemsMarkerStartIndex, int itemsEndMarkerIndex)
		{
			// Rejects a missing ItemLinks tag, a count that was not found (-1) or lies before the
			// tag, and a block end that does not come after the count.
			if (itemsMarkerStartIndex < 0 || itemsCountStartIndex <= itemsMarkerStartIndex || itemsEndMarkerIndex <= itemsCountStartIndex)
				return null;

			ToolbarLayoutInfo result = new ToolbarLayoutInfo(layout, itemsCountStartIndex);
			int itemMarkerStartIndex = -1;
			while ((itemMarkerStartIndex = layout.IndexOf("<property name=\"Item", itemMarkerStartIndex + 1, itemsEndMarkerIndex - itemMarkerStartIndex + 1, StringComparison.Ordinal)) >= 0)
			{
				bool success = false;
				StringBuilder number = new StringBuilder();
				int numberStartIndex = itemMarkerStartIndex + "<property name=\"Item".Length;
				// A match needs at least one digit followed by a quote: 'Item12"' yields 12 with
				// numberStartIndex on the '1', while ItemLinks and ItemId are skipped.
				for (int i = itemMarkerStartIndex + "<property name=\"Item".Length; i < layout.Length; i++)
				{
					char currentChar = layout[i];
					if (!char.IsDigit(currentChar))
					{
						success = i > numberStartIndex && currentChar == '"';
						break;
					}
					number.Append(currentChar);
				}
				if (!success)
					continue;

				int itemNumber = Convert.ToInt32(number.ToString());
				int itemEndIndex = FindXmlEndMarker(layout, itemMarkerStartIndex);
				if (itemEndIndex < 0)
					return null;

				int length = itemEndIndex - itemMarkerStartIndex + 1;
				string itemLayout = layout.Substring(itemMarkerStartIndex, length);
				int id = FindItemId(itemLayout);
				if (id < 0)
					return null;

				ToolbarItemLayoutInfo itemLayoutInfo = new ToolbarItemLayoutInfo(itemLayout, id, itemMarkerStartIndex, numberStartIndex, itemNumber);
				result.Items.Add(itemLayoutInfo);
			}

			return result;
		}

		private static int FindItemsCountNumberStartIndex(string layout, int itemsMarkerStartIndex)
		{
			bool foundValue = false;
			bool foundEqualsSign = false;
			int currentIndex = itemsMarkerStartIndex + "<property name=\"ItemLinks\"".Length;
			// Looks before the tag's '>' for value, '=' and a quote followed by a digit, with
			// whitespace allowed between them; e.g. ' value="3"' returns the index of '3'. A stray
			// character before '=' restarts the search, and anything else after '=' gives -1.
			while (currentIndex < layout.Length - "value".Length)
			{
				char currentChar = layout[currentIndex];

				if (currentChar == '>')
					break;

				if (foundEqualsSign)
				{
					if (char.IsWhiteSpace(currentChar))
					{
						currentIndex++;
						continue;
					}

					if (currentChar == '"' && char.IsDigit(layout[currentIndex + 1]))
					{
						return currentIndex + 1;
					}
					break;
				}

				if (foundValue)
				{
					if (char.IsWhiteSpace(currentChar))
					{
						currentIndex++;
						continue;
					}
					if (currentChar == '=')
						foundEqualsSign = true;
					else
						foundValue = false;
				}

				if (currentChar == "value"[0] && layout.Substring(currentIndex, "value".Length) == "value")
				{
					foundValue = true;
					currentIndex += "value".Length - 1; //Length-1 because the index is incremented at the end of the loop
				}

				currentIndex++;
			}

			return -1;
		}

		private static int FindItemId(string itemLayout)
		{
			int idMarkerIndex = itemLayout.IndexOf("<property name=\"ItemId\">", StringComparison.Ordinal);
			// The tag text up to the next '<' is trimmed and parsed, so '> 42 <' yields 42 and a
			// non-number yields -1.
			if (idMarkerIndex > 0)
			{
				int startOfIdValueIndex = idMarkerIndex + "<property name=\"ItemId\">".Length;
				int endOfIdValueIndex = itemLayout.IndexOf("<", startOfIdValueIndex, StringComparison.Ordinal);
				if (endOfIdValueIndex > 0)
				{
					string numberString = itemLayout.Substring(startOfIdValueIndex, endOfIdValueIndex - startOfIdValueIndex).Trim();
					int id;
					if (int.TryParse(numberString, out id))
						return id;
				}
			}

			return -1;
		}
	}
}
