/*
 * Represents one row of cdn.SoaLogs and exports those rows to an xlsx sheet.
 * GetSoaLogsFromDatabase reads all rows through the config connection, optionally narrowed by a
 * WHERE expression, and maps each one with MapSoaLogs. ExportToXlsx writes a header row of
 * property names and then each log, placing every log's children directly under it inside an
 * outline group. A shared list of already written logs keeps a child nested under its parent from
 * being written a second time at the top level.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DevExpress.Export.Xl;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Services
{
    public class SoaLogs
    {
        public int SlogId { get; set; }

        public int ParentId { get; set; }

        public string Session { get; set; }

        public DateTime Date { get; set; }

        public int ServiceId { get; set; }

        public string ServiceName { get; set; }

        public string Thread { get; set; }

        public string Level { get; set; }

        public string Logger { get; set; }

        public string User { get; set; }

        public string DatabaseName { get; set; }

        public string DatabaseGuid { get; set; }

        public string Message { get; set; }

        public string Exception { get; set; }

        /// <summary>
        /// filterExp is appended verbatim after WHERE. Null or empty exports every row.
        /// </summary>
        public static void ExportDataToFiles(IOptimaDataContext context, string fileName, string filterExp = null)
        {
            ExportToXlsx(GetSoaLogsFromDatabase(context, filterExp), fileName);
        }

        public static void ExportToXlsx(IEnumerable<SoaLogs> logs, string outputPath)
        {
            var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);

            string directoryName = Path.GetDirectoryName(outputPath);

            // The folder is created only when the path has a directory part. A bare file name is
            // written relative to the current directory.
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            // FileMode.Create overwrites any existing file at outputPath.
            using (var stream = new FileStream(outputPath, FileMode.Create, FileAccess.ReadWrite))
            using (var document = exporter.CreateDocument(stream))
            using (var sheet = document.CreateSheet())
            {
                using (var row = sheet.CreateRow())
                {
                    // The header uses the same GetProperties call as the value rows, so the column
                    // names line up with the values.
                    foreach (var property in typeof(SoaLogs).GetProperties())
                    {
                        CreateCell(row, property.Name);
                    }
                }

                // Every log that has been written, whether at the top level or nested, goes into
                // this list.
                var addedLogs = new List<SoaLogs>();

                foreach (var log in logs)
                {
                    AddToExcel(sheet, log, logs, addedLogs);
                }
            }
        }

        private static void AddToExcel(IXlSheet sheet, SoaLogs logs, IEnumerable<SoaLogs> allLogs, ICollection<SoaLogs> addedLogs)
        {
            // Contains compares by reference, since the class defines no Equals. Example: for ids
            // 1 (parent 0), 2 and 3 (both parent 1), log 1 is written and 2 and 3 are grouped
            // under it. When the outer loop reaches 2 and 3, they are skipped.
            if (!addedLogs.Contains(logs))
            {
                using (var row = sheet.CreateRow())
                {
                    foreach (var property in typeof(SoaLogs).GetProperties())
                    {
                        CreateCell(row, property.GetValue(logs));
                    }
                }

                // Children are found by scanning the whole sequence for a ParentId equal to this
                // SlogId.
                var children = allLogs.Where(l => l.ParentId == logs.SlogId);

                if (children.Any())
                {
                    // Opens an outline group so the child rows can be expanded or collapsed under
                    // their parent.
                    sheet.BeginGroup(false);

                    children.ForEach(c => AddToExcel(sheet, c, allLogs, addedLogs));

                    sheet.EndGroup();
                }

                // The log is marked as written only after its children have been written.
                addedLogs.Add(logs);
            }
        }

        private static void CreateCell(IXlRow row, object value)
        {
            using (var cell = row.CreateCell())
            {
                cell.Value = XlVariantValue.FromObject(value);

                // DateTime values get the short date-time number format. Other values keep the
                // default format.
                if (value is DateTime)
                {
                    cell.Formatting = XlNumberFormat.ShortDateTime;
                }
            }
        }

        public static IEnumerable<SoaLogs> GetSoaLogsFromDatabase(IOptimaDataContext context, string filterExp)
        {
            using (var connection = context.Data.CreateConfigConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = GetCommandString(filterExp);
              
                using (var reader = command.ExecuteReader())
                    return reader.Select(MapSoaLogs).ToArray();  
            }
        }
        
        private static string GetCommandString(string filterExp)
        {
            // Selects every column of cdn.SoaLogs. MapSoaLogs picks the columns it needs by name.
            string command = "SELECT * FROM cdn.SoaLogs";

            if (!string.IsNullOrEmpty(filterExp))
                command += " WHERE " + filterExp;

            // Ordering by id makes the top-level export loop follow id order.
            command += " ORDER BY SloG_SlogId";

            return command;
        }

        private static SoaLogs MapSoaLogs(IDataReader reader)
        {
            // A null reader maps to null. The session column is read as a Guid and stored in text
            // form.
            return reader == null ? null 
                : new SoaLogs
                  {
                      SlogId = reader.GetSafeInt32("SloG_SlogId"),
                      ParentId = reader.GetSafeInt32("SloG_ParentId"),
                      Session = reader.GetSafeGuid("SloG_Session").ToString(),
                      Date = reader.GetSafeDateTime("SloG_Date"),
                      ServiceId = reader.GetSafeInt32("SloG_ServiceId"),
                      ServiceName = reader.GetSafeString("SloG_ServiceName"),
                      Thread = reader.GetSafeString("SloG_Thread"),
                      Level = reader.GetSafeString("SloG_Level"),
                      Logger = reader.GetSafeString("SloG_Logger"),
                      User = reader.GetSafeString("SloG_User"),
                      DatabaseName = reader.GetSafeString("SloG_DatabaseName"),
                      DatabaseGuid = reader.GetSafeString("SloG_DatabaseGuid"),
                      Message = reader.GetSafeString("SloG_Message"),
                      Exception = reader.GetSafeString("SloG_Exception"),
                  };
        }
    }
}
