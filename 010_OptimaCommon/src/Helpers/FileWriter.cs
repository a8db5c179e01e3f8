/*
 * Appends text to one file, opening and closing it on every write under a lock shared by all
 * instances, so each call's output is on disk afterwards and other readers may open the file
 * meanwhile. The constructor can delete an existing file so writing starts from an empty one.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace Optima.Common.Helpers
{
    public class FileWriter
    {
        private readonly string m_filePath;
        private readonly Encoding m_encoding = null;
        /// <summary>
        /// Static, so writes from every FileWriter, whatever its path, are serialized.
        /// </summary>
        private static readonly object m_lockFile = new object();

        public FileWriter(string filePath, Encoding encoding, bool delExistingFile = true)
        {
            m_filePath = filePath;
            m_encoding = encoding;
            if (delExistingFile)
                FileHelper.DeleteFile(filePath);
        }
        public void WriteToFile(string text)
        {
            lock (m_lockFile)
            {
                // żeby można było odczytac ten plik od razu po wyspaniu komunikatu
                using (var stream = new FileStream(m_filePath, FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    using (var writer = new StreamWriter(stream, m_encoding))
                    {
                        writer.Write(text);
                        writer.Flush();
                    }
                }
            }
        }
        /// <summary>
        /// Joins the pieces with no separator and writes them in a single locked append.
        /// </summary>
        public void WriteToFile(IEnumerable<string> textItems)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var textItem in textItems)
                builder.Append(textItem);
            WriteToFile(builder.ToString());
        }
    }
}
