/*
 * Lists rows from an SQL query passed in through FromPresenter and keyed by BRKID. Each row pairs
 * an L document with a P document, together with their amounts, subject fields and the settled
 * amount, date and delay. AddCustomColumns adds explicitly typed columns for the document text and
 * amount fields when they are requested. UpdateRequiredFields pulls in the fields those columns
 * depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
    public class RozLista2DataProvider : ListDataProviderBase
    {
        private string _query;
        public RozLista2DataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Because this list uses a single key column, no GetRowKey or CreateKeyFilter override
            // is defined here.
            KeyField = "BRKID"; 
            
            AddFields("DokLP", "BRaIDL", "DokTypL", "DokumentL", "KwotaL", "BRK_LPodTyp", "BRK_LPodID", "PodTypL", "WynagrodzenieL", "BRaIDP", "DokTypP", "DokumentP", "KwotaP", "BRK_PPodTyp", "BRK_PPodID", "PodTypP", "WynagrodzenieP", "KwotaRoz", "DataRoz", "Zwloka", "Waluta", "KwotaOds");
        }
        
        public string FromPresenter
        {
            // Must be assigned before loading, because From places this text unchanged in
            // parentheses as derived table A.
            set { _query = value; }
        }
        
        protected override string From
        {
            get { return string.Format("({0}) as A", _query); }
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // Each column is created with an explicit type, string for documents and double for
            // amounts, and only when that field was requested.
            if (requiredFields.Contains("DokumentL"))
            {
                table.Columns.AddIfNotContains("DokumentL", typeof(string));
            }
            if (requiredFields.Contains("KwotaL"))
            {
                table.Columns.AddIfNotContains("KwotaL", typeof(double));
            }
            if (requiredFields.Contains("DokumentP"))
            {
                table.Columns.AddIfNotContains("DokumentP", typeof(string));
            }
            if (requiredFields.Contains("KwotaP"))
            {
                table.Columns.AddIfNotContains("KwotaP", typeof(double));
            }
            if (requiredFields.Contains("KwotaOds"))
            {
                table.Columns.AddIfNotContains("KwotaOds", typeof(double));
            }
        }
        
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            
            // BRKID is always added because it is the key field.
            fields.AddIfNotContains("BRKID");
            fields.AddIfNotContains("DokumentL");
            fields.AddIfNotContains("DokumentP");
            // When any L or P document or amount field is present, both sides' PodTyp,
            // Wynagrodzenie, BRaID and DokTyp fields are loaded too, along with KwotaRoz, Zwloka
            // and DataRoz.
            if (fields.Contains("DokumentL") || fields.Contains("KwotaL") || fields.Contains("DokumentP") || fields.Contains("KwotaP"))
            {
                fields.AddIfNotContains("PodTypL");
                fields.AddIfNotContains("PodTypP");
                fields.AddIfNotContains("WynagrodzenieL");
                fields.AddIfNotContains("WynagrodzenieP");
                fields.AddIfNotContains("BRaIDL");
                fields.AddIfNotContains("BRaIDP");
                fields.AddIfNotContains("DokTypL");
                fields.AddIfNotContains("DokTypP");
                fields.AddIfNotContains("KwotaL");
                fields.AddIfNotContains("KwotaP");
                fields.AddIfNotContains("DokumentL");
                fields.AddIfNotContains("DokumentP");
                fields.AddIfNotContains("KwotaRoz");
                fields.AddIfNotContains("Zwloka");
                fields.AddIfNotContains("DataRoz");
            }
            // The L and P subject type and ID, plus KwotaOds, are required on every load.
            fields.AddIfNotContains("BRK_LPodTyp");
            fields.AddIfNotContains("BRK_LPodID");
            fields.AddIfNotContains("BRK_PPodTyp");
            fields.AddIfNotContains("BRK_PPodID");
            fields.AddIfNotContains("KwotaOds");
        }
    }
}
