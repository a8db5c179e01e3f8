using System;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Wydruki
{
    /// <summary>
    /// Żądanie sprawdzenia, czy wydruk może być wykonany przy bieżących zaznaczeniach.
    /// </summary>
    public class CheckPrintoutSelectionsEventArgs : EventArgs
    {
        public CheckPrintoutSelectionsEventArgs(Wydruk printout)
        {
            Printout = printout;
        }

        public Wydruk Printout { get; private set; }
    }
}
