/*
 * Holds a list of accepted image and PDF extensions and checks paths or extensions against it,
 * ignoring case. The same list becomes an SQL OR of LIKE conditions on a column.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Helpers
{
	public class OcrHelper
	{
		public static List<string> SupportedFileExt
		{
			get { return new List<string> { ".jpg", ".pdf", ".tiff", ".jpeg", ".png" }; }
		}

		public static bool IsSupported(string filePath)
		{
			return IsSupportedExt(Path.GetExtension(filePath));
		}

		public static bool IsSupportedExt(string extension)
		{
			// A path without an extension counts as supported.
			if(extension.IsNullOrEmpty())
				return true;

			if(extension != null && SupportedFileExt.Contains(extension.ToLowerInvariant()))
				return true;

			return false;
		}

		public static string ColumnFilter(string columnName, bool addPercent = true)
		{
			var percentSign = addPercent ? "%" : string.Empty;
			var or = string.Empty;
			var sb = new StringBuilder();
			foreach(var ext in SupportedFileExt)
			{
				// With addPercent, each pattern is "%" plus the extension, such as "%.pdf", so a
				// value matches by its ending.
				sb.AppendFormat("{0}{1} LIKE {2}", or, columnName, (percentSign + ext).ToSql());
				or = " OR ";
			}
			return sb.ToString();
		}
	}
}
