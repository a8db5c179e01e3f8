/*
 * Carries the data for an event about printing the current view: whether the output is a preview,
 * the printable component link and the printable control. These three are fixed by the constructor
 * and exposed read-only. Handled is the only writable member; it starts false and keeps whatever a
 * handler last assigns.
 */
using System;
using DevExpress.XtraPrinting;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Components
{
    public class CustomCurrentViewPrintEventArgs : EventArgs
    {
        private readonly bool isPreview;
        private readonly PrintableComponentLink printableComponentLink;
        private readonly IPrintable printableControl;
        private bool handled = false;

        public CustomCurrentViewPrintEventArgs(bool isPreview, PrintableComponentLink printableComponentLink,
                                               IPrintable printableControl)
        {
            this.printableControl = printableControl;
            this.printableComponentLink = printableComponentLink;
            this.isPreview = isPreview;
        }

        public bool IsPreview
        {
            get { return isPreview; }
        }

        public PrintableComponentLink PrintableComponentLink
        {
            get { return printableComponentLink; }
        }

        public IPrintable PrintableControl
        {
            get { return printableControl; }
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }
}
