
/*
 * Lists declarations with DkN_TypDeklar 33 or 34, each with three CDN.DeklElem values joined on
 * DkE_Numer. TypDeklaracji stores a number that defaults to 33. The filter is built from
 * constants. UpdateSchema raises the schema-changed notification with true.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class VAT27ListaDataProvider : DeklaracjeCommonDataProvider
    {
        private int typDeklaracji;
        public VAT27ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            typDeklaracji = 33;
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.DeklElem AS B ON B.DkE_DkNID = A.DkN_DkNID AND B.DkE_Numer=10000 LEFT OUTER JOIN CDN.DeklElem AS C ON C.DkE_DkNID = A.DkN_DkNID AND C.DkE_Numer=10005 LEFT OUTER JOIN CDN.DeklElem AS D ON D.DkE_DkNID = A.DkN_DkNID AND D.DkE_Numer=1 ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Produces the text "DkN_TypDeklar IN(33, 34)".
                return string.Format("DkN_TypDeklar IN({0})", 33.ToString() + ", " + 34.ToString());
            }
        }

        public int TypDeklaracji
        {
            get { return typDeklaracji; }
            set
            {
                typDeklaracji = value;
            }
        }

        public void UpdateSchema()
        {
            this.RaiseSchemaChanged(true);
        }
    }
}
