/*
 * Writes an XML string as a UTF-8 file into a per-day folder under a company-specific KSeF archive
 * directory, creating any missing folders on each call. The file name joins the text between the
 * first P_2 tags and a timestamp to the second. Characters invalid in file names, in both that
 * text and the company name, become underscores.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Optima.Common.Logic;

namespace Optima.Common.View
{

  internal class KSeFXmlArchive
  {
    private readonly OptimaContext context;
    private static readonly char[] invalidFileNameChars;

    public KSeFXmlArchive(OptimaContext context)
    {
      this.context = context;
    }

    public void SaveXml(string xml)
    {
      string arg = GetFileNamePrefix(xml);
      string path = Path.Combine(GetArchiveDirectory(), DateTime.Now.ToString("yyyy_MM_dd"));
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      // Names have one-second resolution, so two saves with the same prefix in the same second
      // share a path, and FileMode.Create overwrites the earlier file.
      string path2 = $"{arg}_{DateTime.Now:yyyy_MM_dd_HH_mm_ss}.xml";
      string text = Path.Combine(path, path2);
      using (FileStream fileStream = File.Open(text, FileMode.Create, FileAccess.Write))
      {
        byte[] bytes = Encoding.UTF8.GetBytes(xml);
        fileStream.Write(bytes, 0, bytes.Length);
      }
    }

    /// <summary>
    /// The base is z:\ when LoginData.CIV is set; otherwise it is the configured exchange folder
    /// with a trailing separator ensured, or c:\ when that setting is empty.
    /// </summary>
    private string GetArchiveDirectory()
    {
      string text;
      if (context.LoginData.CIV)
      {
        text = "z:\\";
      }
      else
      {
        text = context.ConfigAccess.GetValue("eDeklaracjeKatalogWymiany")?.ToString();
        if (string.IsNullOrEmpty(text))
        {
          text = "c:\\";
        }
        else if (!text.EndsWith("\\") && !text.EndsWith("/"))
        {
          text += "\\";
        }
      }

      string path = string.Concat(context.LoginData.CompanyName.Select((char c) => invalidFileNameChars.Contains(c) ? '_' : c));
      string text2 = Path.Combine(text, path, "KSeF");
      if (!Directory.Exists(text2))
      {
        Directory.CreateDirectory(text2);
      }

      return text2;
    }

    private string GetFileNamePrefix(string xml)
    {
      int num = xml.IndexOf("<P_2>");
      int num2 = xml.IndexOf("</P_2>");
      string result = "Unknown";
      if (num > -1 && num2 > -1)
      {
        // The 5 skips the opening tag; for example, a P_2 value of FV/7/A gives the prefix FV_7_A,
        // and "Unknown" is used when either tag is missing.
        result = xml.Substring(num + 5, num2 - num - 5);
        result = string.Concat(result.Select((char c) => invalidFileNameChars.Contains(c) ? '_' : c));
      }

      return result;
    }

    static KSeFXmlArchive()
    {
      invalidFileNameChars = Path.GetInvalidFileNameChars();
    }
  }
}
