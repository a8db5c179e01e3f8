/*
 * Narrows the shared declaration list to two declaration types and adds the contractor code
 * through a left join on CDN.Kontrahenci, so declarations without a contractor still appear, with
 * a NULL Kontrahent.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class IFT2RListaDataProvider : DeklaracjeWebCommonDataProvider
    {
        private int _TypZaliczki;
        public IFT2RListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            AddExpression("Knt_Kod", "Kontrahent");
            AddExpression("''", "gridOkresOd");
            AddExpression("''", "gridOkresDo");
            AddExpression("''", "gridRodzaj");
            TypDeklaracji = 61; //IFT2R
            TypZaliczki = 60; //IFT2Z
        }

        protected override string From
        {
            get
            {
                return base.From + " LEFT JOIN CDN.Kontrahenci B ON B.Knt_KntId = A.DkN_KntId "; 
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // This is read when the query is built, so a TypZaliczki or TypDeklaracji value
                // set after construction changes the filter. With the constructor values it
                // selects types 61 and 60.
                return "DkN_TypDeklar = " + TypDeklaracji + " OR DkN_TypDeklar = " + TypZaliczki ;
            }
        }

        public int TypZaliczki
        {
            get { return _TypZaliczki; }
            set { _TypZaliczki = value; }
        }
    }
}
