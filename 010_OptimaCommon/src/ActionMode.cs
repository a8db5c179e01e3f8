namespace Optima.Common
{
    /// <summary>
    /// Opcja ogolnych instancji formularzy.
    /// </summary>
    /// <status>Aktywny</status>
    public enum ActionMode
    {
        /// <summary>
        /// Nieokreslony tryb działania.
        /// </summary>
        None = 0,

        /// <summary>
        /// Dodanie nowego rekordu.
        /// </summary>
        InsertRecord = 1,

        /// <summary>
        /// Zmiana istniejacego rekordu.
        /// </summary>
        ChangeRecord = 2,

        /// <summary>
        /// Usuniecie zaznaczonego rekordu.
        /// </summary>
        DeleteRecord = 3,
        
        /// <summary>
        /// Wybór rekordu.
        /// </summary>
        SelectRecord = 4,

        /// <summary>
        /// Podglad rekordu.
        /// </summary>
        ViewRecord = 5,

        /// <summary>
        /// Dodanie nowego rekordu na podstawie istniejącego rekordu.
        /// </summary>
        InsertPatternRecord = 11,

        /// <summary>
        /// Multi-record insert and delete share the 11–13 block with the pattern insert, apart from
        /// InsertRecord (1) and DeleteRecord (3). Numbers 6–10 and 14–99 are free, so new members
        /// need explicit, non-colliding values.
        /// </summary>
        InsertMultiRecord = 12,
        DeleteMultiRecord = 13,
        /// <summary>
        /// Inny tryb działanie określony w inny sposób.
        /// </summary>
        SpecialRequest = 100,
        /// <summary>
        /// Wybór grupy rekordów wyświetlanych na listach.
        /// </summary>
        SelectGrpRecord = 101,
        /// <summary>
        /// Wybór elementów grupy rekordów wyświetlanych na listach.
        /// </summary>
        SelectGrpEleRecord = 102,
        /// <summary>
        /// Wybór wielu rekordów z listy.
        /// </summary>
        SelectMultiRecord = 103,

        // Names callers use for the modes above.
        Insert = InsertRecord,
        Add = InsertRecord,
        Edit = ChangeRecord,
        Change = ChangeRecord,
        Modify = ChangeRecord,
        Open = ChangeRecord,
        Delete = DeleteRecord,
        View = ViewRecord,
        ReadOnly = ViewRecord,
        Read = ViewRecord,
        READ = ViewRecord,
        Preview = ViewRecord,
        InfoLog = ViewRecord,
        Single = SelectRecord,
        Catalogue = SelectMultiRecord,
        Please = SpecialRequest

    } //enum ActionMode
} //namespace Optima.Common
