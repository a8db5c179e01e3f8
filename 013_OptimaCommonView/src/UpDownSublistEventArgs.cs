using System;

namespace Optima.Common.View
{
    /// <summary>
    /// Powód zamiany miejscami dwóch pozycji podlisty.
    /// </summary>
    public enum SwapItemReason
    {
        /// <summary>Użytkownik przesunął pozycję w górę lub w dół.</summary>
        Manual
    }

    /// <summary>
    /// Zamiana miejscami dwóch pozycji podlisty; obsługa, która sama wykona zamianę, ustawia Handled.
    /// </summary>
    public class UpDownSublistEventArgs : EventArgs
    {
        public UpDownSublistEventArgs(object item1, object item2, SwapItemReason reason)
        {
            Item1 = item1;
            Item2 = item2;
            Reason = reason;
        }

        public object Item1 { get; private set; }

        public object Item2 { get; private set; }

        public SwapItemReason Reason { get; private set; }

        public bool Handled { get; set; }
    }
}
