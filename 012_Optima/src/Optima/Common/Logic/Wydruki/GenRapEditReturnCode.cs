namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Wynik edycji definicji wydruku w edytorze GenRap (EditReturnCode silnika; 0 - anulowano).
    /// Written from its callers (WykonywaczWydrukuDedykowany_GenRap*, 013 GeneratorRaportowPresenter).
    /// </summary>
    public enum GenRapEditReturnCode
    {
        Cancel = 0,
        OK = 1,
        Apply = 2,

        /// <summary>Raport zapisany w edytorze (także gdy edytor zamknięto przez Anuluj); traktowany jak OK.</summary>
        Save = OK
    }
}
