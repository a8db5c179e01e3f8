/*
 * Ribbon page that raises a VisibleChanged event whenever its Visible property is set. Handlers
 * are stored in the component's Events list under a private key.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonPage : RibbonPage, IVisibleSupport
   {
      #region Events

      /// <summary>
      /// Key object for the handler list in Events. It is shared by every instance, and the
      /// handlers are still stored per instance.
      /// </summary>
      private static readonly object VisibleChangedEvent = new object();

      #endregion Events

      public OpRibbonPage()
      {
      }

      #region Properties

      /// <summary>
      /// Hides the base property with new, so the event fires only when Visible is set through an
      /// OpRibbonPage reference. This is why the SetVisibility extension casts first.
      /// </summary>
      [
         Description("Gets or sets whether the page is visible. "),
         DefaultValue(true),
         Category("Behavior")
      ]
      public new bool Visible
      {
         get { return base.Visible; }
         set
         {
            base.Visible = value;
            // Raised on every set, even when the value does not change.
            OnVisibleChanged(EventArgs.Empty);
         }
      }

      [Browsable(false)]
      public event EventHandler VisibleChanged
      {
         add => Events.AddHandler(VisibleChangedEvent, value);
         remove => Events.RemoveHandler(VisibleChangedEvent, value);
      }
      protected void OnVisibleChanged(EventArgs e)
      {
         var eh = Events[VisibleChangedEvent] as EventHandler;
         eh?.Invoke(this, e);
      }

#endregion Properties
   }


}
