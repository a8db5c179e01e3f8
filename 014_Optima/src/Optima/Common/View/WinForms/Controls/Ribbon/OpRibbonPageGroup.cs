/*
 * Ribbon page group that turns off the caption button and text clipping by default and raises
 * VisibleChanged whenever Visible is set. It mirrors OpRibbonPage: handlers live in the Events
 * list under a static key, and the new Visible fires only through an OpRibbonPageGroup reference.
 * RibbonPageGroupExtensions.SetVisibility relies on this.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonPageGroup : RibbonPageGroup, IVisibleSupport
   {
      private static readonly object VisibleChangedEvent = new object();

      /// <summary>
      /// Both constructors apply the same defaults as the DefaultValue(false) attributes below, so
      /// the designer treats false as unchanged.
      /// </summary>
      public OpRibbonPageGroup()
      {
         ShowCaptionButton = false;
         AllowTextClipping = false;
      }

      public OpRibbonPageGroup(string text)
          : base(text)
      {
         ShowCaptionButton = false;
         AllowTextClipping = false;
      }

      #region Properties

      [
         Category("Behavior"),
         System.ComponentModel.DefaultValue(true),
         Description("Gets or sets whether the group is visible.")
      ]
      public new bool Visible
      {
         get { return base.Visible; }
         set
         {
            base.Visible = value;
            // Raised on every assignment, even when the value is the same.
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


      /// <summary>
      /// Overridden only to attach DefaultValue(false), which matches the value the constructors
      /// set.
      /// </summary>
      [DefaultValue(false)]
      public override bool ShowCaptionButton
      {
         get { return base.ShowCaptionButton; }
         set { base.ShowCaptionButton = value; }
      }

      [DefaultValue(false)]
      public override bool AllowTextClipping
      {
         get { return base.AllowTextClipping; }
         set { base.AllowTextClipping = value; }
      }
   }


}
