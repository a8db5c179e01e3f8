/*
 * Converts a JPK XML stream into an XLSX file. Export creates the output folder and lets the
 * definition dictionary detect the schema from the stream. Three schema names go to a
 * dataset-to-XLSX path, each with its own list of excluded elements. All other schemas go to
 * JpkExporter, together with the dynamic JPK assembly and the tags, column names, aggregate fields
 * and declaration fields read from the dictionary.
 */
using AssemblyLoading;
using ExcelExport;
using JPK;
using JpkExport;
using JpkXmlFilter;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using System;
using System.Collections.Generic;
using System.IO;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Export pliku JPK w formacie XML do formatu XLSX.
    /// </summary>
    public class JpkXlsxExporter
    {
        /// <summary>
        /// This holds whatever GetAssembly(false) returned and is passed to ExportJpk unchanged.
        /// </summary>
        private readonly System.Reflection.Assembly _assembly;
        private readonly JpkExporter _exporter;
        private readonly JpkExportDictionaryClass _definitionFile;

        public JpkXlsxExporter(IDataContext dataContext)
        {
            _exporter = new JpkExporter();
            _definitionFile = new JpkExportDictionaryClass();
            var optimaDynamicAssembly = new JpkExportAssemblyHandler(dataContext);
            _assembly = optimaDynamicAssembly.GetAssembly(false);
        }

        public void Export(Stream xml, string outputPath)
        {
            // An output path with no folder part, such as "out.xlsx", skips folder creation.
            // CreateDirectory also creates any missing parent folders.
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(outputPath)) && !Directory.Exists(Path.GetDirectoryName(outputPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
            }

            _definitionFile.UstalWersjeJPK(xml);

            var schemaName = _definitionFile.SchemaName;

            // The comparison is case-insensitive through ToUpper, so "jpk_kr_pd" also selects this
            // path. Each special branch returns before the dictionary lists are read.
            if (schemaName.ToUpper() == "JPK_KR_PD")
            {
                KrPdExport(xml, outputPath);
                return;
            }
            else if (schemaName.ToUpper() == "JPK_V7M_3" || schemaName.ToUpper() == "JPK_V7K_3")
            {
                VatExport(xml, outputPath);
                return;
            }
            else if (schemaName.ToUpper() == "PKPIR_3")
            {
                PkpirExport(xml, outputPath);
                return;
            }

            // Each "as" cast yields null when the dictionary's object does not implement the
            // expected interface.
            var tagsToExport = _definitionFile.TagToExport as IList<string>;
            var columnsName = _definitionFile.ColumnNames as IDictionary<string, string>;
            var aggregate = _definitionFile.AggregateFields as IList<string>;
            var declarations = _definitionFile.DeclarationFields as IList<string>;

            _exporter.ExportJpk(_assembly, xml, outputPath, schemaName, tagsToExport, columnsName,
                aggregate, declarations);
        }

        private void KrPdExport(Stream xml, string outputPath)
        {
            // These element names are passed to LoadXmlStream as the exclusion list for this
            // schema; each schema path has its own list.
            var excludeList = new List<string> { "KodFormularza", "Adres", "ZOiS" };

            ExcelExporter.SaveDataSetToXlsx(XmlDataSetHelper.LoadXmlStream(xml, excludeList), outputPath);
        }

        private void VatExport(Stream xml, string outputPath)
        {
            List<string> excludeList = new List<string>() { "KodFormularza", "KodFormularzaDekl", "Podmiot1", "Ewidencja" };

            ExcelExporter.SaveDataSetToXlsx(XmlDataSetHelper.LoadXmlStream(xml, excludeList), outputPath);
        }

        private void PkpirExport(Stream xml, string outputPath)
        {
            List<string> excludeList = new List<string>() { "KodFormularza" };

            ExcelExporter.SaveDataSetToXlsx(XmlDataSetHelper.LoadXmlStream(xml, excludeList), outputPath);
        }
    }

}
