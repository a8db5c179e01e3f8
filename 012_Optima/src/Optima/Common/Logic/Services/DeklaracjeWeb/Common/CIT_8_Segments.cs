namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    // Data segments of the CIT-8 annexes (CIT-8/O, CIT-8/WZ, CIT-8/BR) that XTFormData and CIT_8_O carry.
    // No caller names a member of them: the classes hold none.

    /// <summary>
    /// A class representing data segment 'Wydatki inwestycyjne' (CIT-8/O)
    /// </summary>
    public class Wydatki_Inwestycyjne
    {
    }

    /// <summary>
    /// A class representing data segment 'Odliczenia od podstawy' (CIT-8/O)
    /// </summary>
    public class Odliczenia_Od_Podstawy
    {
    }

    /// <summary>
    /// A class representing annex 'CIT-8/WZ' (XTFormData also carries CIT-8/BR in this type)
    /// </summary>
    public class CIT_8_WZ
    {
    }
}
