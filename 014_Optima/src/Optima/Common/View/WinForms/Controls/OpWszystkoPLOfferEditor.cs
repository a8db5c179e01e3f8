/*
 * Turns the offer editor base control into a view by adding view, change-tracking, read-only and
 * customization hooks on top of it. Events are kept in the component's Events list under static
 * keys. Closing goes through TryClose, which raises ViewClosing with cancelable arguments and
 * raises ViewClosed only if no handler cancelled. The ReadOnly setter also drives TabStop and
 * ReadOnlyChanged, IsDirty mirrors the base IsModified flag, and BeforeCustomization and
 * AfterCustomization form a pair that suspends layout and hides child controls, then shows them
 * again and resumes layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
	public class OpWszystkoPLOfferEditor : WszystkoPLOfferEditor.WplOfferEditor, IView, INotifyPropertyChanged, IReadOnlySupport, ICustomizationPreparable, IChangeTracker
    {
		/// <summary>
		/// Each event has its own object instance as its key in the Events list, so handlers for
		/// different events never mix.
		/// </summary>
		private static readonly object PropertyChangedEvent;
		private static readonly object InitializedEvent;
		private static readonly object ViewClosingEvent;
		private static readonly object ViewClosedEvent;
		private static readonly object ReadOnlyChangedEvent;
		private ProcedureId? procedureId;
		private IContainer components;

        static OpWszystkoPLOfferEditor()
        {
            PropertyChangedEvent = new object();
            InitializedEvent = new object();
            ViewClosingEvent = new object();
            ViewClosedEvent = new object();
            ReadOnlyChangedEvent = new object();
        }

        public OpWszystkoPLOfferEditor()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        
        public event EventHandler Initialized
        {
            add
            {
                Events.AddHandler(InitializedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(InitializedEvent, value);
            }
        }
        
        public event CancelEventHandler ViewClosing
        {
            add
            {
                Events.AddHandler(ViewClosingEvent, value);
            }
            remove
            {
                Events.RemoveHandler(ViewClosingEvent, value);
            }
        }

        public event EventHandler ViewClosed
        {
            add
            {
                Events.AddHandler(ViewClosedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(ViewClosedEvent, value);
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual ProcedureId ProcedureId
		{
			get
			{
				// The first read looks up the id from attributes of the runtime type, so a
				// subclass gets its own, and caches it in the nullable field; later reads reuse
				// the cached value.
				return (procedureId ?? (procedureId = new ProcedureId?((Optima.Common.Helpers.AttributeHelper.GetProcedureId(GetType()))))).Value;
			}
		}

        /// <summary>
        /// Drops the outcome of TryClose; call TryClose when the caller must know whether closing
        /// was cancelled.
        /// </summary>
        public void Close()
        {
            TryClose();
        }


        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                Events.AddHandler(PropertyChangedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(PropertyChangedEvent, value);
            }
        }

        protected virtual void OnPropertyChanged(string property)
        {
            var eventHandler = (PropertyChangedEventHandler)Events[PropertyChangedEvent];
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(property));
        }


        public event EventHandler ReadOnlyChanged
        {
            add
            {
                Events.AddHandler(ReadOnlyChangedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(ReadOnlyChangedEvent, value);
            }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            var eventHandler = Events[ReadOnlyChangedEvent] as EventHandler;
            if (eventHandler != null)
                eventHandler(this, e);
        }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				// Equality guard: setting the current value changes nothing and raises no event.
				if (base.ReadOnly != value)
				{
					// A read-only editor leaves the tab order and an editable one rejoins it; both
					// values are set before the event so handlers see the new state.
					base.TabStop = !value;
					base.ReadOnly = value;
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}
        
        public bool TryClose()
        {
            // Arguments start uncancelled; a ViewClosing handler that sets Cancel stops the close,
            // so ViewClosed is not raised and false is returned.
            CancelEventArgs arg = new CancelEventArgs(false);

            OnClosing(arg);
            
            if (!arg.Cancel)
            {
                OnViewClosed();
            }

            return !arg.Cancel;
        }
        
        protected virtual void OnClosing(CancelEventArgs e)
        {
            var eventHandler = (CancelEventHandler)Events[ViewClosingEvent];
            if (eventHandler != null) eventHandler(this, e);
        }

        private void OnViewClosed()
        {
            var eventHandler = (EventHandler)Events[ViewClosedEvent];
            if (eventHandler != null) eventHandler(this, EventArgs.Empty);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty { get => IsModified; }

        public override void Reset()
        {
            base.Reset();
        }

        public void EndEdit() { }

        public void CancelEdit() { }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool TrackChangesOnList
		{
			get
			{
				// Changes on lists are never tracked by this view.
				return false;
			}
		}

		public List<Control> BeforeCustomization()
		{
			// Layout stays suspended until AfterCustomization resumes it, so the two calls must be
			// paired. Every direct child control is hidden, and the returned list is a new empty
			// one.
			this.SuspendLayout();
			(from c in this.Controls.OfType<Control>() select c).ForEach(delegate (Control c)
			{
				c.Visible = false;
			});
			return new List<Control>();
		}

		public void AfterCustomization(Control clone)
		{
			(from c in this.Controls.OfType<Control>() select c).ForEach(delegate (Control c)
			{
				c.Visible = true;
			});
			this.ResumeLayout();
		}

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
		}
		

		event EventHandler IView.Load
		{
			add
			{
				// The interface event forwards to the control's own Load event, so a handler added
				// either way is the same subscription.
				this.Load += value;
			}
			remove
			{
				this.Load -= value;
			}
		}

		bool IView.Visible
		{
			get
			{
				return base.Visible;
			}
		}
	}
}
