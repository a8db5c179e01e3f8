namespace Optima.Common
{
    /// <summary>
    /// The sale kinds ConfigService lists: the codes CommonConst.e_mk_RodzajSprzedazy_* give.
    /// </summary>
    public enum SaleType
    {
        Towary = CommonConst.e_mk_RodzajSprzedazy_Towary,
        Uslugi = CommonConst.e_mk_RodzajSprzedazy_Uslugi,
        SrodkiTransportu = CommonConst.e_mk_RodzajSprzedazy_SrodkiTransportu,
    }
}
