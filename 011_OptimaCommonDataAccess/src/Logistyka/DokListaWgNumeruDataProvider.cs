/*
 * Lists documents by number using the DnV prefix, keyed by a TypAndId pair built for each row.
 * With the VAT flag set, From adds joins to related VAT records. MandatoryFilter then keeps only
 * rows whose VaN_ImportAppId is 'OCR', combined with any base filter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class DokListaWgNumeruDataProvider : DokListaDataProviderBase
    {
        /// <summary>
        /// Fixed for the life of the instance; From and MandatoryFilter both branch on it, so the
        /// joins and the filter always appear together.
        /// </summary>
        private readonly bool _filterToVatRelatedDocuments;

        #region constructors

        public DokListaWgNumeruDataProvider(IDataContext dataContext)
            : this(dataContext, false)
        { }

        public DokListaWgNumeruDataProvider(IDataContext dataContext, bool filterToVatRelatedDocuments)
            : base(dataContext, "DnV")
        {
            KeyFields = ValidKeyFields;

            AddExpression(Prefix + "_NumerPelny", "NumerPelny");
            
            _filterToVatRelatedDocuments = filterToVatRelatedDocuments;
        }

        #endregion


        [Localizable(false)]
        protected string[] ValidKeyFields
        {
            get { return new[] { Prefix + "_Typ", Prefix + "_DoNID" }; }
        }

        protected override string From
        {
            get
            {
                if (!_filterToVatRelatedDocuments)
                {
                    return base.From;
                }

                // These are inner joins: a document with no related VAT record drops out, and a
                // document with several matching VAT records appears once per record.
                return string.Format(@"
{0} 
JOIN CDN.DokRelacje ON DoR_ParentId = DoN_DoNID AND DoR_ParentTyp = {1}
JOIN CDN.VatNag ON DoR_DokumentId = VaN_VaNID AND DoR_DokumentTyp = {2}
", base.From, 750, 999);
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                if (!_filterToVatRelatedDocuments)
                {
                    return base.MandatoryFilter;
                }

                string filter = "VaN_ImportAppId IS NOT NULL AND VaN_ImportAppId = 'OCR'";
                if (string.IsNullOrEmpty(base.MandatoryFilter))
                {
                    return filter;
                }
                // A base filter X becomes (X) AND (VaN_ImportAppId IS NOT NULL AND VaN_ImportAppId
                // = 'OCR'); the parentheses stop an OR inside X from widening the result.
                return "(" + base.MandatoryFilter + ") AND (" + filter + ")";
            }
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            table.Columns.AddIfNotContains(KeyFieldColumnName, typeof(TypAndId));
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // Type and id are read from the key columns at indexes 0 and 1, in the order
            // ValidKeyFields sets.
            var typ = args.Row.GetIntOrDefault(KeyFields[0]);
            var id = args.Row.GetIntOrDefault(KeyFields[1]);
            args.Row[KeyFieldColumnName] = new TypAndId(typ, id);
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            var ids = (TypAndId)value;
            return DataContext.Where.Equals(KeyFields[0], ids.Typ).And.Equals(KeyFields[1], ids.Id);
        }
    }
}
