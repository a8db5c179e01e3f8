// The codes ApfinoFilters compares in its SQL (document types and kinds, payment form, the payer's export check,
// settlement), which no part held. Where another file shows the stored code it is used (sales/purchase invoice 302/301
// and receipt 305 as OptimaType, the bank-transfer payment form 2 as 012 CustomerImportHelper reads it); the others'
// stored codes no file shows: README's reserved range from -1001 (those comparisons never match).
using Optima.Common.Enums;

namespace Optima.Common.DataAccess.Handel
{
    public static class DocTypeDescriptor
    {
        public enum Types
        {
            Pur = (int)OptimaType.FakturaZakupu,
            Sale = (int)OptimaType.FakturaSprzedazy,
            SalePar = (int)OptimaType.Paragon,
            PurFvPrzed = -1001,
            SaleFvPrzed = -1002,
            PurMe = -1003,
            SaleEg = -1004,
        }
    }

    public static class FormyPlatnosci
    {
        /// <summary>FPl_Typ.</summary>
        public enum FormaPlatnosci
        {
            BANK = 2,
        }
    }

    public static class KontrahenciExp
    {
        /// <summary>Knt_Export values the filters accept.</summary>
        public enum Checking
        {
            Unches = -1001,
            Checked = -1002,
        }
    }

    /// <summary>BZd_Rozliczono value the filters exclude.</summary>
    public enum Rozliczono
    {
        Nie = -1001,
    }
}
