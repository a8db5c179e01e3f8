/*
 * Turns filter changes into INSERT, UPDATE and DELETE statements on CDN.Filtry, limited to the
 * procedure id and list id given to its constructor, with FIL_StaFirma fixed at 0. A row is
 * identified by Lp, StaTyp and StaNumer. Update and Remove match on the filter's original Lp, type
 * and owner, so a filter whose values have changed still finds its stored row. StaTyp is written
 * as 1 for Obligatory and Operator filters and as 0 for the rest. Values are formatted into the
 * SQL text, and text fields are passed through FieldValueConverter.ConvertValue.
 */
using System;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess;



namespace Optima.Common.Logic.Filters.Repository
{
    [System.ComponentModel.Localizable(false)]
    public class DatabaseFilterMapper : IFilterMapper
    {
        private IDataContext context;

        private ProcedureId procId;

        private int listId;

        public DatabaseFilterMapper(IDataContext context, ProcedureId procId, int listId)
        {
            this.context = context;
            this.procId = procId;
            this.listId = listId;
        }

        public void Insert(IFilter filter)
        {
            // Obligatory filters are always stored with Lp 0, which is how loading recognises
            // them. Other filters take the next number after the list's current maximum; for
            // example, a maximum of 7 gives 8.
            int filterNr = 0;
            if (filter.Type != FilterType.Obligatory)
            {
                string sql = string.Format("SELECT MAX(FIL_Lp) FROM CDN.Filtry WHERE FIL_ProcID = {0} AND FIL_ListaID = {1}", (int)this.procId, this.listId);
                filterNr = this.context.SqlUtils.GetSqlInt(sql, true) + 1;
            }
            // The chosen number is written back to the filter before the INSERT runs.
            filter.Lp = filterNr;

            IFieldValueConverter converter = this.context.FieldValueConverter;
            string insertQueryText = "INSERT INTO CDN.Filtry (FIL_ProcID, FIL_ListaID, FIL_Lp, FIL_StaTyp, FIL_StaFirma, FIL_StaNumer, FIL_StaLp, FIL_Nazwa, FIL_FiltrSym, FIL_FiltrSQL, FIL_Domyslny) " +
                                     "VALUES ({0}, {1}, {2}, {3}, 0, {4}, 0, {5}, {6}, {7}, {8})";
            int filterType = ((int)filter.Type == (int)FilterType.Obligatory || (int)filter.Type == (int)FilterType.Operator) ? 1 : 0;
            this.context.SqlUtils.ExecuteSqlQuery(string.Format(insertQueryText, (int)this.procId, this.listId, filterNr, filterType, filter.OwnerId,
                                                           converter.ConvertValue(filter.Name, false), converter.ConvertValue(filter.SymbolicExpression, false),
                                                           converter.ConvertValue(filter.SQLExpression, false), (filter.IsStandard == true ? 1 : 0)), true);
            filter.Refresh();
        }

        public void Update(IFilter filter)
        {
            // The original type code goes into the WHERE clause to find the row, and the new code
            // goes into SET.
            int filterOriginalType = ((int)filter.OriginalType == (int)FilterType.Obligatory || (int)filter.OriginalType == (int)FilterType.Operator) ? 1 : 0;
            int filterType = ((int)filter.Type == (int)FilterType.Obligatory || (int)filter.Type == (int)FilterType.Operator) ? 1 : 0;

            // A filter leaving Obligatory must give up Lp 0, or it would load as Obligatory again.
            // It gets the maximum plus one; for example, a maximum of 5 gives Lp 6.
            if ((filter.OriginalType == FilterType.Obligatory) && filter.Type != FilterType.Obligatory)
            {
                string sql = string.Format("SELECT MAX(FIL_Lp) + 1 FROM CDN.Filtry WHERE FIL_ProcID = {0} AND FIL_ListaID = {1}", (int)this.procId, this.listId);
                filter.Lp = this.context.SqlUtils.GetSqlInt(sql, true);
            }

            IFieldValueConverter converter = this.context.FieldValueConverter;
            string updateQueryText = "UPDATE CDN.Filtry SET FIL_Lp = {0}, FIL_StaTyp = {1}, FIL_StaNumer = {2}, FIL_Nazwa = {3}, FIL_FiltrSym = {4}, FIL_FiltrSQL = {5}, FIL_Domyslny = {6} " +
                                     "WHERE FIL_ProcID = {7} AND FIL_ListaID = {8} AND FIL_Lp = {9} AND FIL_StaTyp = {10} AND FIL_StaFirma = 0 AND FIL_StaNumer = {11}";
            this.context.SqlUtils.ExecuteSqlQuery(string.Format(updateQueryText, filter.Lp, filterType, filter.OwnerId, converter.ConvertValue(filter.Name, false),
                                                                converter.ConvertValue(filter.SymbolicExpression, false), converter.ConvertValue(filter.SQLExpression, false),
                                                                (filter.IsStandard == true ? 1 : 0), (int)this.procId, this.listId, filter.OriginalLp, filterOriginalType, filter.OriginalOwnerId), true);
            filter.Refresh();
        }

        public void Remove(IFilter filter)
        {
            string deleteQueryText = "DELETE FROM CDN.Filtry WHERE FIL_ProcID = {0} AND FIL_ListaID = {1} AND FIL_Lp = {2} AND FIL_StaTyp = {3} AND FIL_StaFirma = 0 AND FIL_StaNumer = {4}";
            int filterOriginalType = ((int)filter.OriginalType == (int)FilterType.Obligatory || (int)filter.OriginalType == (int)FilterType.Operator) ? 1 : 0;
            // The row is found by the original Lp, type code and owner, so values changed in
            // memory do not affect which row is deleted.
            this.context.SqlUtils.ExecuteSqlQuery(string.Format(deleteQueryText, (int)this.procId, this.listId, filter.OriginalLp, filterOriginalType, filter.OriginalOwnerId), true);
        }
    }
}
