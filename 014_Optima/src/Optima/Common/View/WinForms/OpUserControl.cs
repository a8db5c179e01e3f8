/*
 * Base user control that links itself to its designer site and host container and adjusts WinForms
 * scaling and focus. The static constructor runs once, binding a delegate to Control's non-public
 * RequiredScaling setter and registering editors and DevExpress setup. Setting Site resolves the
 * container: a container that is an IView calls Initialize when it raises Initialized, and an
 * ICanSupportInitializeView has the control registered with it. A subclass that turns on LazyScale
 * scales only under a form or config user-control parent and only while the OpForm isn't
 * suspended; a skipped request is replayed the next time ScaleChildren is read. On focus, the
 * control hands focus to the next control.
 */
using IDesignSupport = DesignSupport.IDesignSupport;
namespace Optima.Common.View.WinForms
{
	using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    using Optima.Common.View.Presenters;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Settings.Common;
    using Optima.Common.Helpers;

    [ToolboxItem(false)]
    public class OpUserControl : OpBaseUserControl, INotifyPropertyChanged, IDesignSupport, IInitialableView
    {
        /// <summary>
        /// Key for the handler stored in the component's Events list.
        /// </summary>
        private static readonly object EventPropertyChanged = new object();

        static OpUserControl()
        {
            // The RequiredScaling setter can't be called directly, so it is looked up once by
            // reflection and bound to a delegate for cheap repeated calls.
            // Mono's Control has no RequiredScaling (it keeps no such state): the delegate then does nothing.
            var setRequiredScaling = typeof(Control).GetMethod("set_RequiredScaling", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(BoundsSpecified), }, null);
            Action<Control, BoundsSpecified> setRequiredScalingDelegate = setRequiredScaling == null ? (c, b) => { }
                : (Action<Control, BoundsSpecified>)Delegate.CreateDelegate(typeof(Action<Control, BoundsSpecified>), setRequiredScaling);
            SetControlRequiredScalingDelegate = setRequiredScalingDelegate;

            // Runs once, before the first instance is built.
            OpEditorRegistrator.RegisterOptimaEditors();
            new DevExpressInitializer().Initialize();
        }

        public OpUserControl()
        {
            containerControl = null;

            scaling = false;
            scalingDeffered = null;


            forward = false;

            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers live in the shared EventHandlerList under the static key, not in a delegate
            // field.
            add { Events.AddHandler(EventPropertyChanged, value); }
            remove { Events.RemoveHandler(EventPropertyChanged, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool InnerControlsDesignSupport
        {
            get { return true; }
        }

        private ContainerControl containerControl;

        [Browsable(false)]
        public virtual ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                // Assigning the same container does nothing, which avoids a second subscription or
                // Register call.
                if (value != containerControl)
                {
                    // The old container is unsubscribed first, so a control moved elsewhere no
                    // longer gets its Initialized event.
                    if (containerControl != null && containerControl is IView)
                        ((IView)containerControl).Initialized -= OnInitialized;

                    containerControl = value;

                    if (containerControl != null && containerControl is IView)
                        ((IView)containerControl).Initialized += OnInitialized;

                    if (containerControl is ICanSupportInitializeView)
                        ((ICanSupportInitializeView)containerControl).Register(this);
                }
            }
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            Initialize();
        }

        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;

                // Each new site re-resolves the container, and the setter above swaps the
                // subscriptions.
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        /// <summary>
        /// Subclasses return true to take the deferred scaling path in ScaleControl and
        /// ScaleChildren.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool LazyScale
        {
            get { return false; }
        }

        protected virtual void OnPropertyChanged(string property)
        {
            // Null when no handler is attached.
            PropertyChangedEventHandler eh = (PropertyChangedEventHandler)Events[EventPropertyChanged];

            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(property));
            }
        }

        public virtual void Init(IInitializer initializer)
        {
        }

        private bool scaling;
        /// <summary>
        /// Bounds of a scale request skipped while the form's scaling was suspended.
        /// </summary>
        private BoundsSpecified? scalingDeffered;

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Marks this control as mid-scale so ScaleChildren, read during base.ScaleControl,
            // lets the children scale even if the parent reports it is scaling; finally clears it
            // even on an exception.
            scaling = true;
            try
            {
                if (LazyScale)
                {
                    // With LazyScale and no form or config user-control parent, the request is
                    // dropped.
                    if (this.HasFormOrConfigUserControlParent())
                    {
                        var form = FindForm() as OpForm;

                        // Scales when there is no OpForm, when its scaling isn't suspended, or
                        // when the factor is 1 by 1.
                        if ((form == null || !form.ScalingSuspended) || factor.Width == 1 && factor.Height == 1)
                        {
                            base.ScaleControl(factor, specified);
                            // Only a control with no user-control parent clears RequiredScaling on
                            // its descendants through the reflected setter and then scales each
                            // direct child with the same factor.
                            if (!this.HasUserControlParent())
                            {
                                ControlRecursiveTraverser utd = new ControlRecursiveTraverser(this);
                                utd.ForEach(null, a =>
                                {
                                    SetControlRequiredScalingDelegate(a, BoundsSpecified.None);
                                });
                                foreach (Control control in Controls)
                                {
                                    control.Scale(factor);
                                }
                            }
                        }
                        else
                        {
                            // Kept for ScaleChildren to replay.
                            scalingDeffered = specified;
                        }
                    }
                }
                else
                {
                    base.ScaleControl(factor, specified);
                }
            }
            finally
            {
                scaling = false;
            }
        }

        private static readonly Action<Control, BoundsSpecified> SetControlRequiredScalingDelegate;

        protected override bool ShouldScaleSubcontrolsOnUserControl
        {
            get
            {
                // Subcontrols are scaled here only for the outermost OpUserControl.
                return base.ShouldScaleSubcontrolsOnUserControl && ControlHelper.FindParentExclusive<OpUserControl>(this) == null;
            }
        }

        protected override bool ScaleChildren
        {
            get
            {
                // Replays a deferred request once by setting RequiredScaling to the saved bounds,
                // then clears it.
                if (scalingDeffered.HasValue)
                {
                    SetControlRequiredScalingDelegate(this, scalingDeffered.Value);
                    scalingDeffered = null;
                }

                var parent = this.GetParentType<OpBaseUserControl>();
                // Children scale when the base allows it, when the parent OpBaseUserControl isn't
                // scaling unless this control is, and when under LazyScale a form or config parent
                // exists.
                return base.ScaleChildren &&
                       (parent == null || !parent.Scaling || scaling) &&
                       (!LazyScale || this.HasFormOrConfigUserControlParent()); 
            }
        }

        private bool forward;
        protected override void Select(bool directed, bool forward)
        {
            // Saves the direction NextControl uses.
            this.forward = forward;
            base.Select(directed, forward);
        }

        protected delegate void GotFocusInvokeDelegate();

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Posted to the message loop so the move to the next control runs after the current
            // focus change ends.
            this.BeginInvoke(new GotFocusInvokeDelegate(NextControl));
        }

        private void NextControl()
        {
            Control form = FindForm();
            // Moves in the saved direction to the next tab stop, including nested controls and
            // wrapping at the end; with no form, focus stays here.
            if (form != null)
                form.SelectNextControl(this, forward, true, true, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager array = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpUserControl));
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // OpUserControl
            // 
            array.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OpUserControl";
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
