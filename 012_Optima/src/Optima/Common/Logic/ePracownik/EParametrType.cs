namespace Optima.Common.Logic.ePracownik
{
    /// <summary>
    /// Connection type to Comarch XL stored under \firma\Płace\Parametry\Connection type XL (ePracownikHelper.PobierzVersjeXL).
    /// Written from its caller: 2 = the XL DLL (DBImp.ImportXL2), as 013 EPracownikDataHelper.GetWersjaXlFromBuffer reads it.
    /// </summary>
    public enum EParametrType
    {
        XLDLL = 2
    }
}
