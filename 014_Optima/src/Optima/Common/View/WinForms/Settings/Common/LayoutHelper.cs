/*
 * Turns a layout written by a save callback into a string wrapped in CDATA markers, and unwraps
 * such a string into a stream for a restore callback. A failure inside the restore callback is
 * shown through the application message shower as a LayoutRestoreException instead of being
 * thrown.
 */
using System;
using System.IO;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Settings.Common
{
	public class LayoutHelper
	{
		private const string CDATAStart = "<![CDATA[<";
		private const string CDATAEnd = "]]>";

		public delegate void SaveToStreamDelegate(Stream s);

		public delegate void RestoreFromStreamDelegate(Stream s);

		public string SaveLayout(SaveToStreamDelegate del)
		{
			string layout;
			using (Stream s = new MemoryStream())
			{
				del(s);
				layout = CDATAStart + GetStreamContent(s) + CDATAEnd;
			}
			return layout;
		}

		public void RestoreLayout(RestoreFromStreamDelegate del, string layout)
		{
			if (!String.IsNullOrEmpty(layout))
			{
				// Removes the markers by length alone, without checking them, so it expects a
				// string produced by SaveLayout.
				string layoutContent = layout.Substring(CDATAStart.Length,
					layout.Length - CDATAStart.Length - CDATAEnd.Length);
				MemoryStream ms = GetStreamFromString(layoutContent);
				try
				{
					del(ms);
				}
				catch (Exception ex)
				{
					OptimaContext.Instance.MessageShower.ShowMessage(new LayoutRestoreException(ex));
				}
			}
		}

		private string GetStreamContent(Stream s)
		{
			string content;
			using (StreamReader sr = new StreamReader(s))
			{
				// Rewinds first, because the save callback leaves the position at the end of what
				// it wrote.
				s.Seek(0, SeekOrigin.Begin);
				content = sr.ReadToEnd();
			}
			return content;
		}

		private MemoryStream GetStreamFromString(string content)
		{
			MemoryStream ms = new MemoryStream();
			// The writer is flushed but not disposed, since disposing it would also close ms
			// before the restore callback reads it.
			StreamWriter sw = new StreamWriter(ms);
			sw.Write(content);
			sw.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			return ms;
		}
	}
}
