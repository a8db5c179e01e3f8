/*
 * Finds the filter clause and the sort clause in a SQL text. It walks the text one character at a
 * time and tracks single-quote state, double-quote state and parenthesis depth, so keywords are
 * recognised only at the top level and outside literals. GetFilter returns the text after a
 * top-level WHERE, up to the next GROUP BY, HAVING or ORDER BY. GetSortOrder returns everything
 * after the first top-level ORDER BY. Both also report, through out parameters, where those parts
 * sit in the text. The two methods share no state and can be called in any order.
 */
using System;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
	public class WykonywaczWydrukuDedykowany_sPrint2_Parser
	{
		/// <summary>
		/// whereOd0 is the index of the whitespace before WHERE, whereOd is the first index of the
		/// condition, and whereDo is the last index taken. A null query throws at the Length read.
		/// An empty query leaves all three at -1 and returns an empty string.
		/// </summary>
		public string GetFilter(string sqlQuery, out int whereOd0, out int whereOd, out int whereDo)
		{
			// True once a top-level WHERE has matched. It decides whether anything is returned and
			// whether the out indices fall back to the end of the text.
			bool flag = false;
			whereOd0 = -1;
			whereOd = -1;
			whereDo = -1;
			int length = sqlQuery.Length;
			int num = -1;
			// flag2 and flag3 are the single- and double-quote states, and num2 is the parenthesis
			// depth. A doubled quote inside a literal toggles twice, so it leaves the state
			// unchanged.
			bool flag2 = false;
			bool flag3 = false;
			int num2 = 0;
			while (true)
			{
				num++;
				if (num >= length)
				{
					break;
				}
				string a = sqlQuery.Substring(num, 1);
				if (a == "'")
				{
					flag2 = !flag2;
				}
				else if (a == "\"")
				{
					flag3 = !flag3;
				}
				else if (a == "(")
				{
					// Parentheses inside a literal do not change the depth.
					if (!flag2 && !flag3)
					{
						num2++;
					}
				}
				else if (a == ")")
				{
					if (!flag2 && !flag3)
					{
						num2--;
					}
				}
				// Keywords are tested only here. If a ')' has no matching '(', the depth stays
				// non-zero and no later keyword is recognised. Every keyword pattern starts with
				// whitespace, so the state update for the character at num never affects a match.
				if (!(flag2 || flag3) && num2 == 0)
				{
					// The upper-cased copy makes keyword matching case-insensitive. Its positions
					// are then used to index the original text.
					string text = sqlQuery.ToUpper();
					int length2 = text.Length;
					// The strict < requires at least one character after the pattern. On WHERE the
					// loop continues rather than breaks, so a later top-level WHERE replaces these
					// positions and the scan goes on to find the clause's end.
					if (num + " WHERE ".Length < length2 && text.Substring(num, " WHERE ".Length) == " WHERE ")
					{
						flag = true;
						whereOd0 = num;
						whereOd = num + " WHERE ".Length;
						continue;
					}
					if ((num + "\r\nWHERE ".Length < length2 && text.Substring(num, "\r\nWHERE ".Length) == "\r\nWHERE ") || (num + "  WHERE\r\n".Length < length2 && text.Substring(num, " WHERE\r\n".Length) == " WHERE\r\n"))
					{
						flag = true;
						whereOd0 = num;
						whereOd = num + "\r\nWHERE ".Length;
						continue;
					}
					if ((num + "\nWHERE ".Length < length2 && text.Substring(num, "\nWHERE ".Length) == "\nWHERE ") || (num + "  WHERE\n".Length < length2 && text.Substring(num, " WHERE\n".Length) == " WHERE\n"))
					{
						flag = true;
						whereOd0 = num;
						whereOd = num + "\nWHERE ".Length;
						continue;
					}
					if (num + "\r\nWHERE\r\n".Length < length2 && text.Substring(num, "\r\nWHERE\r\n".Length) == "\r\nWHERE\r\n")
					{
						flag = true;
						whereOd0 = num;
						whereOd = num + "\r\nWHERE\r\n".Length;
						continue;
					}
					if (num + "\nWHERE\n".Length < length2 && text.Substring(num, "\nWHERE\n".Length) == "\nWHERE\n")
					{
						flag = true;
						whereOd0 = num;
						whereOd = num + "\nWHERE\n".Length;
						continue;
					}
					// On GROUP BY or HAVING, whereDo stops just before the whitespace ahead of the
					// keyword. With no WHERE seen, all three indices point there.
					if ((num + " GROUP BY ".Length < length2 && text.Substring(num, " GROUP BY ".Length) == " GROUP BY ") || (num + " GROUP BY\r\n".Length < length2 && text.Substring(num, " GROUP BY\r\n".Length) == " GROUP BY\r\n") || (num + "\r\nGROUP BY ".Length < length2 && text.Substring(num, "\r\nGROUP BY ".Length) == "\r\nGROUP BY ") || (num + "\r\nGROUP BY\r\n".Length < length2 && text.Substring(num, "\r\nGROUP BY\r\n".Length) == "\r\nGROUP BY\r\n"))
					{
						whereDo = num - 1;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
					if ((num + " GROUP BY ".Length < length2 && text.Substring(num, " GROUP BY ".Length) == " GROUP BY ") || (num + " GROUP BY\n".Length < length2 && text.Substring(num, " GROUP BY\n".Length) == " GROUP BY\n") || (num + "\nGROUP BY ".Length < length2 && text.Substring(num, "\nGROUP BY ".Length) == "\nGROUP BY ") || (num + "\nGROUP BY\n".Length < length2 && text.Substring(num, "\nGROUP BY\n".Length) == "\nGROUP BY\n"))
					{
						whereDo = num - 1;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
					if ((num + " HAVING ".Length < length2 && text.Substring(num, " HAVING ".Length) == " HAVING ") || (num + " HAVING\r\n".Length < length2 && text.Substring(num, " HAVING\r\n".Length) == " HAVING\r\n") || (num + "\r\nHAVING ".Length < length2 && text.Substring(num, "\r\nHAVING ".Length) == "\r\nHAVING ") || (num + "\r\nHAVING\r\n".Length < length2 && text.Substring(num, "\r\nHAVING\r\n".Length) == "\r\nHAVING\r\n"))
					{
						whereDo = num - 1;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
					if ((num + " HAVING ".Length < length2 && text.Substring(num, " HAVING ".Length) == " HAVING ") || (num + " HAVING\n".Length < length2 && text.Substring(num, " HAVING\n".Length) == " HAVING\n") || (num + "\nHAVING ".Length < length2 && text.Substring(num, "\nHAVING ".Length) == "\nHAVING ") || (num + "\nHAVING\n".Length < length2 && text.Substring(num, "\nHAVING\n".Length) == "\nHAVING\n"))
					{
						whereDo = num - 1;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
					// On ORDER BY, whereDo is num itself, so the whitespace before the keyword is
					// included. For "SELECT a FROM t WHERE x=1 ORDER BY a", whereOd0 is 15,
					// whereOd is 22 and whereDo is 25, giving "x=1 ". With GROUP BY in that place,
					// whereDo is 24, giving "x=1".
					if ((num + " ORDER BY ".Length < length2 && text.Substring(num, " ORDER BY ".Length) == " ORDER BY ") || (num + " ORDER BY\r\n".Length < length2 && text.Substring(num, " ORDER BY\r\n".Length) == " ORDER BY\r\n") || (num + "\r\nORDER BY ".Length < length2 && text.Substring(num, "\r\nORDER BY ".Length) == "\r\nORDER BY ") || (num + "\r\nORDER BY\r\n".Length < length2 && text.Substring(num, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n"))
					{
						whereDo = num;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
					if ((num + " ORDER BY ".Length < length2 && text.Substring(num, " ORDER BY ".Length) == " ORDER BY ") || (num + " ORDER BY\n".Length < length2 && text.Substring(num, " ORDER BY\n".Length) == " ORDER BY\n") || (num + "\nORDER BY ".Length < length2 && text.Substring(num, "\nORDER BY ".Length) == "\nORDER BY ") || (num + "\nORDER BY\n".Length < length2 && text.Substring(num, "\nORDER BY\n".Length) == "\nORDER BY\n"))
					{
						whereDo = num;
						if (whereOd == -1)
						{
							whereOd = whereDo;
							whereOd0 = whereOd;
						}
						break;
					}
				}
			}
			// With no ending keyword, the clause runs to the last character. Without a WHERE, all
			// three indices become length-1.
			if (whereDo == -1)
			{
				whereDo = length - 1;
				if (!flag)
				{
					whereOd = whereDo;
					whereOd0 = whereOd;
				}
			}
			if (!flag)
			{
				return string.Empty;
			}
			// The test reduces to whereDo+1 <= Length. It holds whenever whereDo is a valid index,
			// so the character at whereDo is included.
			if (sqlQuery.Length >= whereOd + whereDo - whereOd + 1)
			{
				return sqlQuery.Substring(whereOd, whereDo - whereOd + 1);
			}
			return sqlQuery.Substring(whereOd, whereDo - whereOd);
		}

		/// <summary>
		/// Unlike GetFilter, this method stops at the first top-level ORDER BY. orderByDo always
		/// ends up as the text length, so the result is everything after the keyword. For "SELECT a
		/// FROM t ORDER BY a DESC", orderByOd0 is 15 and orderByOd is 25, giving "a DESC". With no
		/// match, both start indices become the length and the result is empty.
		/// </summary>
		public string GetSortOrder(string sqlQuery, out int orderByOd0, out int orderByOd, out int orderByDo)
		{
			bool flag = false;
			orderByOd0 = -1;
			orderByOd = -1;
			orderByDo = -1;
			int length = sqlQuery.Length;
			int num = -1;
			bool flag2 = false;
			bool flag3 = false;
			int num2 = 0;
			while (true)
			{
				num++;
				if (num >= length)
				{
					break;
				}
				string a = sqlQuery.Substring(num, 1);
				if (a == "'")
				{
					flag2 = !flag2;
				}
				else if (a == "\"")
				{
					flag3 = !flag3;
				}
				else if (a == "(")
				{
					if (!flag2 && !flag3)
					{
						num2++;
					}
				}
				else if (a == ")")
				{
					if (!flag2 && !flag3)
					{
						num2--;
					}
				}
				if (!(flag2 || flag3) && num2 == 0)
				{
					string text = sqlQuery.ToUpper();
					int length2 = text.Length;
					if (num + " ORDER BY ".Length < length2 && text.Substring(num, " ORDER BY ".Length) == " ORDER BY ")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + " ORDER BY ".Length;
						break;
					}
					if ((num + "\r\nORDER BY ".Length < length2 && text.Substring(num, "\r\nORDER BY ".Length) == "\r\nORDER BY ") || (num + "  ORDER BY\r\n".Length < length2 && text.Substring(num, " ORDER BY\r\n".Length) == " ORDER BY\r\n"))
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + "\r\nORDER BY ".Length;
						break;
					}
					if ((num + "\nORDER BY ".Length < length2 && text.Substring(num, "\nORDER BY ".Length) == "\nORDER BY ") || (num + "  ORDER BY\n".Length < length2 && text.Substring(num, " ORDER BY\n".Length) == " ORDER BY\n"))
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + "\nORDER BY ".Length;
						break;
					}
					if (num + "\r\nORDER BY\r\n".Length < length2 && text.Substring(num, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + "\r\nORDER BY\r\n".Length;
						break;
					}
					if (num + "\nORDER BY\n".Length < length2 && text.Substring(num, "\nORDER BY\n".Length) == "\nORDER BY\n")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + "\nORDER BY\n".Length;
						break;
					}
					// The ')' here has already brought the depth back to 0, so the match is
					// accepted. orderByOd0 then points at the parenthesis itself rather than at
					// whitespace.
					if (num + ")ORDER BY ".Length < length2 && text.Substring(num, ")ORDER BY ".Length) == ")ORDER BY ")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + ")ORDER BY ".Length;
						break;
					}
					if (num + ")ORDER BY\n".Length < length2 && text.Substring(num, ")ORDER BY\n".Length) == ")ORDER BY\n")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + ")ORDER BY\n".Length;
						break;
					}
					if (num + ")ORDER BY\r\n".Length < length2 && text.Substring(num, ")ORDER BY\r\n".Length) == ")ORDER BY\r\n")
					{
						flag = true;
						orderByOd0 = num;
						orderByOd = num + ")ORDER BY\r\n".Length;
						break;
					}
				}
			}
			// orderByDo is never set inside the loop, so this branch always runs.
			if (orderByDo == -1)
			{
				orderByDo = length;
				if (!flag)
				{
					orderByOd = orderByDo;
					orderByOd0 = orderByOd;
				}
			}
			if (orderByOd < 0 || orderByDo < 0)
			{
				return string.Empty;
			}
			// Since orderByDo equals Length, this test fails. The final line returns
			// Substring(orderByOd, Length - orderByOd), which is empty when orderByOd is Length.
			if (sqlQuery.Length >= orderByOd + orderByDo - orderByOd + 1)
			{
				return sqlQuery.Substring(orderByOd, orderByDo - orderByOd + 1);
			}
			return sqlQuery.Substring(orderByOd, orderByDo - orderByOd);
		}
	}
}
