namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Default is a read-only drop-down; Object edits one item; Recordset edits a list;
    /// RecordsetWithProxy edits a list through a proxy object, noted for performance problems.
    /// </summary>
    public enum InPlaceEditType
    {
        /// <summary>
        /// Domyślny sposób edycji - lista rozwijalna z elementami read-only.
        /// </summary>
        Default,

        /// <summary>
        /// Pojedynczy element w trybie edycji.
        /// </summary>
        Object,

        /// <summary>
        /// Lista elementów w trybie edycji.
        /// </summary>
        Recordset,

        /// <summary>
        /// Lista elementów w trybie edycji obsługiwana przez obiekt proxy (problemy wydajnościowe).
        /// </summary>
        RecordsetWithProxy
    }
}
