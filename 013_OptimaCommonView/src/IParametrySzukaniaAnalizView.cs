namespace Optima.Common.View
{
    /// <summary>
    /// Search parameters for analyses; read the values only when WindowAccepted is true.
    /// </summary>
    public interface IParametrySzukaniaAnalizView : IView
    {
        string Tekst { get; set; }
        /// <summary>
        /// When true, the search also covers procedures.
        /// </summary>
        bool UwzgledniajProcedury { get; set; }
        bool WindowAccepted { get; }
    }
}
