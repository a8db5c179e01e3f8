/*
 * Lists rows of CDN.OAtrybutyKlasy keyed by ATK_ATKId with name and inactive flag, sorted by name.
 * The OnlyActive switch feeds the mandatory filter, and changing it raises a schema change so the
 * list can rebuild its query.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class ListaKlasAtrybutowDataProvider : ListDataProviderBase
    {
        public ListaKlasAtrybutowDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ATK_ATKId";
            AddFields(new string[]{"ATK_Nazwa", "ATK_Nieaktywny"});
        }

        protected override string From
        {
            get { return "CDN.OAtrybutyKlasy A"; }
        }

        protected override string[] DefaultSorting
        {
            get { return new string[]{"ATK_Nazwa"}; }
        }

        /// <summary>
        /// Raises the schema change only when the value actually changes; setting the same value
        /// again does nothing.
        /// </summary>
        public bool OnlyActive
        {
            get { return _onlyActive; }
            set
            {
                if (_onlyActive != value)
                {
                    _onlyActive = value;
                    RaiseSchemaChanged(true);
                }
            }
        }
        private bool _onlyActive;

        protected override string MandatoryFilter
        {
            // Builds an IsFalse condition on ATK_Nieaktywny through DataContext.Where.
            // AppendIf.IsTrue together with OnlyActive decides whether that condition is appended.
            get { return DataContext.Where.IsFalse("ATK_Nieaktywny", AppendIf.IsTrue, OnlyActive).ToString(); }
        }

        public void RaiseSchema()
        {
            // Lets callers raise a schema change, passing false, without touching OnlyActive.
            RaiseSchemaChanged(false);
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("ATK_Nieaktywny");
        }
    }
}
