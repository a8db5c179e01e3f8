/*
 * Supplies the rows of the statement-position table as a tree keyed by ZKP_ZKPId, where each row
 * links to its parent through ZKP_ParId. The positions are joined to their header for ZKN_Symbol
 * and to CDN.SFSlownik() for the computed kod column. UpdateRequiredFields keeps the key, parent,
 * level, order and kod columns in every query, whatever the caller asks to display.
 */
using System.Collections.Generic;
using System;


namespace Optima.Common.DataAccess.Ksiegowosc
{
    /// <summary>
    /// Listdataprovider dla tabelki struktury pozycji zestawienia
    /// </summary>
    public class ListaPozZestDataProvider : TreeDataProviderBase
    {
        public ListaPozZestDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "ZKP_ZKPId";
            ParentKeyField = "ZKP_ParId";

            AddFields("ZKP_Segment", "ZKP_Lp", "ZKP_Znak", "ZKP_Nazwa", "ZKP_Definicja", "ZKP_Poziom", "ZKP_ParId", "ZKP_ZKNId", "ZKP_Numer", "ZKN_Symbol");
            // When the first character of Nazwa has code 150, kod and nazwa are joined with one
            // space. Otherwise that character, padded by spaces, is put between them, so it
            // appears only once.
            AddExpression("case when ascii(SUBSTRING ( Nazwa ,1, 1))=150 then kod + ' ' + nazwa else kod + ' '+CHAR(150)+' ' + nazwa end", "kod");
        }
        
        protected override string From
        {
			// The left outer join keeps positions whose ZKP_SFID has no dictionary entry; their
			// kod comes back NULL.
			get { return "CDN.ZestKsiPoz A join CDN.ZestKsiNag B on (A.ZKP_ZKNID = B.ZKN_ZKNID) left outer join CDN.SFSlownik() SF on (A.ZKP_SFID=SF.ID)"; }
        }

        
        
        /// <summary>
        /// Each column is added only if it is missing, so repeated calls leave no duplicates.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            if (!fields.Contains("ZKP_ParId"))
                fields.Add("ZKP_ParId");

            if (!fields.Contains("ZKP_Lp"))
                fields.Add("ZKP_Lp");
            
            if (!fields.Contains("ZKP_ZKNId"))
                fields.Add("ZKP_ZKNId");
            
            if (!fields.Contains("ZKP_ZKPId"))
                fields.Add("ZKP_ZKPId");
            
            if (!fields.Contains("ZKP_Poziom"))
                fields.Add("ZKP_Poziom");
            
            if (!fields.Contains("kod"))
                fields.Add("kod");
                       
            base.UpdateRequiredFields(fields);
        }
    }
}
