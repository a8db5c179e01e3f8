/*
 * Explicitly implements the view interfaces on the printout editing form by forwarding their
 * events, Visible and Close to the form's own members, and hands dynamic parameter import to the
 * printout object.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
    {
        #region IEditView
        /// <summary>
        /// Handlers subscribed through the interface attach directly to the form's Shown event, so
        /// removing one needs the same delegate.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add { this.Shown += value; }
            remove { this.Shown -= value; }
        }
        #endregion


        #region IView
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible { get { return this.Visible; } }

        void IView.Close() { this.Close(); }
        #endregion


        #region Parametry dynamiczne
        /// <summary>
        /// Only delegates to the printout field, which must already be set.
        /// </summary>
        void ImportDynamicDefinitionParameters()
        {
            this.printout.ImportujParametryDynamiczneDefinicji();
        }
        #endregion
    }
}
