/*
 * Gives subclasses a character scan that finds where an XML element in a layout string ends, by
 * counting tag depth.
 */
namespace Optima.Common.View.WinForms.Layouts
{
	public abstract class DevExpressLayoutParser
	{
		protected int FindXmlEndMarker(string layout, int startIndex)
		{
			int depth = 1;
			bool slashWasPresent = false;
			bool lessThanSignWasPresent = false;

			// Each '<' adds one to the depth, and each of a '/' right after '<' and a '>' after
			// any '/' subtracts one, so scanning '<a><b/></a>' from index 0 returns 10.
			for (int i = startIndex + 1; i < layout.Length; i++)
			{
				char currentChar = layout[i];
				if (currentChar == '/')
				{
					if (lessThanSignWasPresent)
						depth--;
					slashWasPresent = true;
				}
				else if (currentChar == '<')
				{
					depth++;
					lessThanSignWasPresent = true;
				}
				else
				{
					lessThanSignWasPresent = false;
					if (currentChar == '>')
					{
						if (slashWasPresent)
						{
							depth--;
							slashWasPresent = false;
						}
					}

					if (depth == 0)
						return i;
				}
			}

			return -1;
		}
	}
}
