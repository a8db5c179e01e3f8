using System.Data;
using System.Data.SqlClient;
using System.IO;
using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Querying.Tools
{
	/// <summary>
	/// Copies one binary column of a query result into a temp file and hands it back as a
	/// self-deleting read stream.
	/// </summary>
	public class SqlFieldFileStream
	{
		private static readonly int PortionSize = 1024;

		public static string GenerateUniqueFileName(string directory, string extension)
		{
			string fileName;

			// Generowanie ciągu do sprawdzenia czy jest plik o takiej nazwie
			fileName = Path.Combine(directory, System.Guid.NewGuid().ToString() + "." + extension);

			// Jeżeli generowana nazwa istnieje ponownie generować ciąg i sprawdzać czy już istnieje
			while(File.Exists(fileName))
			{
				fileName = Path.Combine(directory, System.Guid.NewGuid().ToString() + "." + extension);
			}

			return fileName;
		}
		public static TempFileStream Get(IDbConnection _connection, string _sql, int _fieldNoInSql)
		{

			string fileName = GenerateUniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), "txt");
			FileStream fStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			BinaryWriter bWriter = new BinaryWriter(fStream);

			SqlCommand cmd = new SqlCommand(_sql, _connection as SqlConnection);
			_connection.Open();

			// SequentialAccess streams the column instead of buffering whole rows, so GetBytes
			// offsets must only move forward.
			SqlDataReader r = cmd.ExecuteReader(CommandBehavior.SequentialAccess);

			long bytesReaded = 0;
			long startIndex = 0;
			// read 1kb (PortionSize) chunks
			byte[] buffer = new byte[PortionSize];
		   
			while (r.Read())
			{
				// read the buffer
				startIndex = 0;
				bytesReaded = r.GetBytes(_fieldNoInSql, startIndex, buffer, 0, PortionSize);
			   
				// until the end of the field
				while (bytesReaded == PortionSize)
				{
					// write it to a stream
					bWriter.Write(buffer);
					bWriter.Flush();
					// increment cursor by the amount readed
					startIndex += bytesReaded;
					// read the next buffer
					bytesReaded = r.GetBytes(_fieldNoInSql, startIndex, buffer, 0, PortionSize);
				}

				// write the remaining bytes
				if (bytesReaded != 0)
				{
					// Only the tail of the buffer is valid here; a 2500-byte field ends with 2
					// full 1024-byte writes and then 452 bytes.
					bWriter.Write(buffer, 0, (int)bytesReaded);
					bWriter.Flush();
				}
			}
			// close the stream
			bWriter.Close();
			fStream.Close();
			r.Close();
			_connection.Close();
			// The writer must be closed first so the file is complete and unlocked before it is
			// reopened for reading.
			return new TempFileStream(fileName, FileMode.Open, FileAccess.Read);
		}
	}
}
