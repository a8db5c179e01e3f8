/*
 * Reports per-table storage for the database named by databaseFullName, read from its partition
 * statistics and catalog views. The inner query sums page counts per object and adds the pages of
 * internal tables of the listed types to their parent. It then converts the totals to KB and MB.
 * The constructor labels sys-schema tables as system, and DefaultSorting lists user tables first.
 */
namespace Optima.Common.DataAccess.Config
{
	using Optima.Common.DataAccess.Common;
	using Optima.Common.DataAccess.Properties;
	
	public class CfgRozmiarTabelDataProvider : ListDataProviderBase
	{
		/// <summary>
		/// Inserted verbatim before .sys, so it must already be a valid database reference.
		/// </summary>
		private readonly string databaseFullName;

		public CfgRozmiarTabelDataProvider(IDataContext dataContext, string databaseFullName)
			: base(dataContext)
		{
			this.databaseFullName = databaseFullName;
			this.KeyField = "TableName";
			this.AddFields(new[] { "SchemaName", "RowsCount", "TotalSpaceKB", "TotalSpaceMB", "UsedSpaceKB", "UsedSpaceMB", "UnusedSpaceKB", "UnusedSpaceMB", "DataKB", "DataMB", "IndexKB", "IndexMB", "TableType" });
			this.AddExpression("CAST(CASE WHEN SchemaName = 'sys' THEN '" + Resources.RozmiarTabel_KolumnaSystemowa + "' ELSE '" + Resources.RozmiarTabel_KolumnaUzytkownika + "' END AS NVARCHAR)", "TableType");
			// TypeOrder is 1 for user schemas and 2 for sys, and it drives the first sort key.
			this.AddExpression("CASE WHEN SchemaName = 'sys' THEN 2 ELSE 1 END", "TypeOrder");
		}

		protected override string From
		{
			get 
			{
				// Pages are 8 KB, so page counts times 8 give KB and dividing by 1024.0 gives MB:
				// 1280 reserved pages is 10240 KB, or 10 MB. index_size is used minus data and
				// unused is reserved minus used, each floored at 0. Rows are counted only for
				// index_id 0 or 1, so each row is counted once per table. Only user, system and
				// internal tables are kept.
				return @"
(SELECT
SchemaName,
TableName,
RowsCount,
data / 1024.0 as DataMB,
data as DataKB,
index_size / 1024.0 as IndexMB,
index_size as IndexKB,
(data + index_size) / 1024.0 as UsedSpaceMB, 
(data + index_size) as UsedSpaceKB,
unused / 1024.0 as UnusedSpaceMB,
unused as UnusedSpaceKB,
reserved / 1024 as TotalSpaceMB,
reserved as TotalSpaceKB
FROM (SELECT
	(row_number() over(order by a3.name, a2.name))%2 as l1,
	a3.name AS [SchemaName],
	a2.name AS [TableName],
	a1.rows as [RowsCount],
	CAST((a1.reserved + ISNULL(a4.reserved,0))* 8  as Numeric(36, 2)) AS reserved, 
	CAST(a1.data * 8  as Numeric(36, 2)) AS data,
	CAST((CASE WHEN (a1.used + ISNULL(a4.used,0)) > a1.data THEN (a1.used + ISNULL(a4.used,0)) - a1.data ELSE 0 END) * 8  as Numeric(36, 2)) AS index_size,
	CAST((CASE WHEN (a1.reserved + ISNULL(a4.reserved,0)) > a1.used THEN (a1.reserved + ISNULL(a4.reserved,0)) - a1.used ELSE 0 END) * 8  as Numeric(36, 2)) AS unused
FROM
	(SELECT 
		ps.object_id,
		SUM (
			CASE
				WHEN (ps.index_id < 2) THEN row_count
				ELSE 0
			END
			) AS [rows],
		SUM (ps.reserved_page_count) AS reserved,
		SUM (
			CASE
				WHEN (ps.index_id < 2) THEN (ps.in_row_data_page_count + ps.lob_used_page_count + ps.row_overflow_used_page_count)
				ELSE (ps.lob_used_page_count + ps.row_overflow_used_page_count)
			END
			) AS data,
		SUM (ps.used_page_count) AS used
	FROM " + databaseFullName + @".sys.dm_db_partition_stats ps
	GROUP BY ps.object_id) AS a1
LEFT OUTER JOIN 
	(SELECT 
		it.parent_id,
		SUM(ps.reserved_page_count) AS reserved,
		SUM(ps.used_page_count) AS used
	 FROM " + databaseFullName + @".sys.dm_db_partition_stats ps
	 INNER JOIN " + databaseFullName + @".sys.internal_tables it ON (it.object_id = ps.object_id)
	 WHERE it.internal_type IN (202,204)
	 GROUP BY it.parent_id) AS a4 ON (a4.parent_id = a1.object_id)
INNER JOIN " + databaseFullName + @".sys.all_objects a2  ON ( a1.object_id = a2.object_id ) 
INNER JOIN " + databaseFullName + @".sys.schemas a3 ON (a2.schema_id = a3.schema_id)
WHERE a2.type in ('U', 'S', 'IT')) as [RawTableSizeData]) as [TableSizeData]
";
			}
		}

		protected override string[] DefaultSorting
		{
			// Within each type group, tables are ordered by data size descending and then by name.
			get { return new[] { "TypeOrder", "DataMB DESC", "TableName" }; }
		}
	}
}
