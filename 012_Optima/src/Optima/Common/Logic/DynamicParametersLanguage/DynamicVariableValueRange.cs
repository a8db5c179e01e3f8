namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Values form bands: globals below 100, locals 100 to 999, runtime from 1000; GlobalLogon is 3
    /// and GlobalOther 99.
    /// </summary>
    public enum DynamicVariableValueRange
    {
        Global = 0,
        GlobalApp = 1,
        GlobalLogon = 0 + 2 + 1,
        GlobalDB = 4,
        GlobalFirmStempel = 5,
        GlobalKsg = 6,
        GlobalPla = 7,
        GlobalOther = 90 + 9,
        Local = 100,
        /// <summary>
        /// Each local and runtime member counts on from the previous one, so Local 100 gives 101,
        /// 102 and 103.
        /// </summary>
        LocalPredefined = Local + 1,
        LocalDedicatedRecBuf = LocalPredefined + 1,
        LocalDedicated = LocalDedicatedRecBuf + 1,
        /// <summary>Zmienna lokalna wyrażenia (Wydruk pomija ją przy zapisie zmiennych do autotestu).</summary>
        LocalEXPRES = LocalDedicated + 1,
        LocalOther = 999,
        Runtime = 1000,
        RuntimeFilters = Runtime + 1,
        RuntimeSortOrder = RuntimeFilters + 1,
        RuntimeOther = 9999,
        /// <summary>Zmienne użytkownika ustawiane na stanowisku (013 ComplexPresenter: CDN_Data1..3, CDN_Seria1..3, CDN_Tekst1..3).</summary>
        Client = RuntimeOther + 1,
        /// <summary>Parametry zapytań SQL użytkownika (013 ComplexPresenter: ProcID, KontID).</summary>
        SqlUser = Client + 1,
        /// <summary>Stałe (013 PanelAnalizPresenter).</summary>
        Constant = SqlUser + 1,
        // Where a variable source's variables are seen; 013's variable sources combine them with |, so each is a bit
        // of its own above the ranges.
        SelfContext = 0x10000,
        TaskContext = 0x20000,
        ParentContext = 0x40000,
        GlobalContext = 0x80000
    }
}
