/*
 * Wraps a FileStream whose file is deleted when the stream is closed or finalized. It adds helpers
 * that pick an unused GUID-based file name, and caches the file's text after the first read.
 */
using System;
using System.IO;
using System.Text;

using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Querying.Tools
{
	public class TempFileStream : FileStream
	{
		public TempFileStream(string path, FileMode mode, FileAccess access) : base(path, mode, access)
		{
			textCache = "";
		}

		protected override void Dispose(Boolean disposing)
		{
			// Only the finalizer path arrives here with false. Calling Close then still deletes
			// the file of a stream that was never disposed.
			if (!disposing) // Only get called in Finalize
			{
				try
				{
					if (File.Exists(Name))
					{
						Close();
					}
				}
				catch (Exception) { }
			}
			base.Dispose(disposing);
		}

		public override void Close()
		{
			// The handle is released first so File.Delete can remove the file; any error from the
			// delete is swallowed.
			base.Close();

			try
			{
				if (File.Exists(Name))
				{
					File.Delete(Name);
				}
			}
			catch (Exception) { }
		}

		public static string GenerateUniqueFileName(string directory, string extension)
		{
			string fileName;

			// Generowanie ciągu do sprawdzenia czy jest plik o takiej nazwie
			fileName = Path.Combine(directory, System.Guid.NewGuid().ToString() + "." + extension);

			// Jeżeli generowana nazwa istnieje ponownie generować ciąg i sprawdzać czy już istnieje
			while (File.Exists(fileName))
			{
				fileName = Path.Combine(directory, System.Guid.NewGuid().ToString() + "." + extension);
			}

			return fileName;
		}

		public static string GenerateUniqueFileName(string extension)
		{
			return GenerateUniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), extension);
		}

		public static string GenerateUniqueFileName()
		{
			return GenerateUniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), "txt");
		}

		public string ToString(Encoding encoding)
		{
			// Once text is cached it is returned without rereading, whatever encoding is passed.
			// An empty file leaves the cache empty, so each call reads it again.
			if (textCache != string.Empty)
			{
				return textCache;
			}

			// leaveOpen is true so disposing the reader does not close this stream, which would
			// delete the file.
			using (StreamReader reader = new StreamReader(this, encoding, true, 1024, true))
			{
				// Zawsze od początku
				if (Position != 0)
				{
					Seek(0, SeekOrigin.Begin);
				}

				// Wczytanie treści z pliku
				textCache = reader.ReadToEnd();
			}

			return textCache;
		}

		#region Declarations

		string textCache = "";

		#endregion
	}
}
