/*
 * Seven purchase kinds whose numeric values are the CommonConst codes.
 */
namespace Optima.Common
{
    /// <summary>
    /// The purchase kinds ConfigService lists: the codes CommonConst.e_mk_RodzajZakupow_* give.
    /// </summary>
    public enum PurchaseType
    {
        /// <summary>
        /// Values come from CommonConst, so a stored code casts straight to this enum; an unlisted
        /// code still casts but matches no name.
        /// </summary>
        Towary = CommonConst.e_mk_RodzajZakupow_Towary,
        Inny = CommonConst.e_mk_RodzajZakupow_Inne,
        TrwaleDokSalda = CommonConst.e_mk_RodzajZakupow_Trwale,
        Uslugi = CommonConst.e_mk_RodzajZakupow_Uslugi,
        SrodkiTransportu = CommonConst.e_mk_RodzajZakupow_NoweSrTran,
        Nieruchomosci = CommonConst.e_mk_RodzajZakupow_Nieruchomosci,
        Paliwo = CommonConst.e_mk_RodzajZakupow_Paliwo,
    }
}
