/*
 * Holds a named set of cascade sub-printouts together with a data query and two flags that say
 * whether the application filter and the application sorting are ignored.
 * FromCascadePrintoutRecordsetDto and ToCascadePrintoutRecordsetDto convert the whole set in
 * either direction. Each contained record goes through CombinedPrintoutRecord's own converters,
 * which keeps the records in list order, so a round trip keeps the order.
 */
using Optima.Printing.Cascade;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.View.Wydruki
{
    public class CombinedPrintoutRecordSet
    {
        private readonly string name;
        private readonly string dataQuery;
        private readonly Boolean ignoreApplicationFilter;
        private readonly Boolean ignoreApplicationSorting;
        /// <summary>
        /// The constructor always replaces this initial list with its argument. Records is
        /// therefore the caller's own list, held by reference and not copied, and it may be null if
        /// the caller passed null.
        /// </summary>
        private readonly List<CombinedPrintoutRecord> records = new List<CombinedPrintoutRecord>();

        public CombinedPrintoutRecordSet(
      String name, String dataQuery, Boolean ignoreApplicationFilter, Boolean ignoreApplicationSorting,
      List<CombinedPrintoutRecord> records)
        {
            this.name = name;
            this.dataQuery = dataQuery;
            this.ignoreApplicationFilter = ignoreApplicationFilter;
            this.ignoreApplicationSorting = ignoreApplicationSorting;
            this.records = records;
        }

        public String Name => this.name;

        public String DataQuery => this.dataQuery;

        public Boolean IgnoreApplicationFilter => this.ignoreApplicationFilter;

        public Boolean IgnoreApplicationSorting => this.ignoreApplicationSorting;

        public List<CombinedPrintoutRecord> Records => this.records;

        /// <summary>
        /// Mirrors the three-slot shape of CombinedPrintoutRecord.AsAnonymous but fills only the
        /// name. The runtime type is String[], so storing a non-string element through the Object[]
        /// reference throws ArrayTypeMismatchException.
        /// </summary>
        public Object[] AsAnonymous => new String[]
        {
      this.Name,
      null,
      null
        };

        public static CombinedPrintoutRecordSet FromCascadePrintoutRecordSetDto(
      CascadePrintoutRecordsetDto cascadePrintoutRecordsetDto)
        {
            // Converts each dto in Printouts in order, so record i of the set comes from
            // sub-printout i.
            List<CombinedPrintoutRecord> list = cascadePrintoutRecordsetDto.Printouts
        .Select(new Func<CascadeSubPrintoutDto, CombinedPrintoutRecord>(CombinedPrintoutRecord.FromCascadeSubPrintoutDto))
        .ToList();
            return new CombinedPrintoutRecordSet(
        cascadePrintoutRecordsetDto.DisplayName,
        cascadePrintoutRecordsetDto.DataQuery,
        cascadePrintoutRecordsetDto.IgnoreFilter,
        cascadePrintoutRecordsetDto.IgnoreSorting,
        list);
        }

        public CascadePrintoutRecordsetDto ToCascadePrintoutRecordsetDto()
        {
            // This is the reverse mapping of FromCascadePrintoutRecordsetDto. Each record becomes
            // a new CascadeSubPrintoutDto in the same order.
            List<CascadeSubPrintoutDto> list = this.Records
        .Select<CombinedPrintoutRecord, CascadeSubPrintoutDto>(
          record => record.ToCascadeSubPrintoutDto())
        .ToList<CascadeSubPrintoutDto>();
            return new CascadePrintoutRecordsetDto(
        this.Name,
        this.DataQuery,
        this.IgnoreApplicationFilter,
        this.IgnoreApplicationSorting,
        list);
        }
    }
}
