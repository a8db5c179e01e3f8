/*
 * Base user control for views. It raises Initialized, ViewClosing and ViewClosed through the
 * component event list, merges the status message providers of nested views, and rescales itself
 * to match the hosting OpForm. TryClose raises ViewClosing and raises ViewClosed only if no
 * handler cancels. The currentScale field records the scale already applied, starting at the
 * standard scale. When the parent changes, ScaleToParentForm applies only the ratio between the
 * form's factor and currentScale, and it skips this between BeginInit and EndInit. EndInit
 * registers the control with a hosting form that implements ICanSupportInitializeWinFormsView.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.Helpers;
using System.Drawing;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms {
	[ToolboxItem(false)]
	public class OpBaseUserControl : DevExpress.XtraEditors.XtraUserControl, IView, IInitializableViewWinForms, ISupportInitialize, IWinFormsInitializer, IStatusMessageProviderView {
		public OpBaseUserControl() {
            this.currentScale = ControlExtensions.StandardScale;
            this.isInitializing = false;
            this.preventScalingOnParentChanged = false;
            InitializeComponent();
            this.LookAndFeel.StyleChanged += OnLookAndFeelStyleChanged;
		}

		/// <summary>
		/// Under a skin listed in CustomBackColorSkins, the default back color comes from that
		/// table. Any other style or skin resets it to Color.Empty.
		/// </summary>
		private void OnLookAndFeelStyleChanged(object sender, EventArgs e) {
			if (!DesignModeCheck.DesignMode) {
				base.DefaultAppearance.BackColor = (this.LookAndFeel.Style == DevExpress.LookAndFeel.LookAndFeelStyle.Skin && SkinManagerExtensions.CustomBackColorSkins.ContainsKey(this.LookAndFeel.SkinName)) ?
					SkinManagerExtensions.CustomBackColorSkins[this.LookAndFeel.SkinName] : Color.Empty;
            }
        }

		private static readonly object InitializedEventKey = new object();
		public event EventHandler Initialized {
			add { this.Events.AddHandler(InitializedEventKey, value); }
			remove { this.Events.RemoveHandler(InitializedEventKey, value); }
		}

		private static readonly object ViewClosingEventKey = new object();

		public event CancelEventHandler ViewClosing {
			add { this.Events.AddHandler(ViewClosingEventKey, value); }
			remove { this.Events.RemoveHandler(ViewClosingEventKey, value); }
		}

		private static readonly object ViewClosedEventKey = new object();
		public event EventHandler ViewClosed {
			add { this.Events.AddHandler(ViewClosedEventKey, value); }
			remove { this.Events.RemoveHandler(ViewClosedEventKey, value); }
		}

        private Optima.Common.ProcedureId? procedureId;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Optima.Common.ProcedureId ProcedureId {
			get {
				// The id is read from the type's view attribute on first access and cached in the
				// nullable field, so later reads skip the lookup.
				return (this.procedureId ?? (this.procedureId = ViewAttributeHelper.GetProcedureId(this.GetType()))).Value;
			}
		}

		public void Close() {
			this.TryClose();
		}

		public virtual void Initialize() {
			EventHandler handler = (EventHandler)this.Events[InitializedEventKey];
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
        }

		public bool TryClose() {
			var e = new CancelEventArgs(false);
			OnClosing(e);
			if (!e.Cancel) {
                this.OnClosed();
            }

			return !e.Cancel;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public OpStatusMessageProvider StatusMessageProvider {
			get { return this.uxStatusMessageProvider; }
		}

		/// <summary>
		/// The initializer receives this control as a status message view, so a parent's
		/// IWinFormsInitializer.Init adds this control's provider into the parent's own provider.
		/// </summary>
		public void Init(IWinFormsInitializer initializer) {
			initializer.Init((IStatusMessageProviderView)this);
		}

		protected bool IsControlPressed {
			get {
				// The modifiers must match exactly: with Control and Shift both held, ModifierKeys
				// is not equal to Keys.Control, so this returns false.
				return Control.ModifierKeys == Keys.Control;
			}
		}

		protected bool IsShiftPressed {
			get {
				return Control.ModifierKeys == Keys.Shift;
			}
		}

		protected virtual void OnClosing(CancelEventArgs e) {
			CancelEventHandler handler = (CancelEventHandler)this.Events[ViewClosingEventKey];
			if (handler != null) {
				handler(this, e);
			}
        }

        private void OnClosed() {
			EventHandler handler = (EventHandler)this.Events[ViewClosedEventKey];
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		void IWinFormsInitializer.Init(IStatusMessageProviderView view) {
			this.uxStatusMessageProvider
				.AddProvider(view.StatusMessageProvider);
		}

		void IWinFormsInitializer.Init(OpControlDisablingOptionsProvider disablingOptionsProvider) {
		}

		/// <summary>
		/// A filter panel is handled as a status message view, so its provider is merged like that
		/// of any other view.
		/// </summary>
		void IWinFormsInitializer.Init(OpFilterPanel filterPanel) {
			((IWinFormsInitializer)this).Init((IStatusMessageProviderView)filterPanel);
		}

        private SizeF currentScale;

        private bool isInitializing;

		/// <summary>
		/// Resets currentScale to the standard scale, so scaling applied after initialization is
		/// measured from that baseline.
		/// </summary>
		public virtual void BeginInit() {
            this.isInitializing = true;
			this.currentScale = ControlExtensions.StandardScale;
		}

		public virtual void EndInit() {
			var findParent = this.FindForm() as ICanSupportInitializeWinFormsView;
			findParent?.Register(this);
			this.isInitializing = false;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool scaling;

		protected internal bool Scaling {
			get => this.scaling;
			set => this.scaling = value;
		}

		protected override bool CheckDoubleScaling => false;

        private bool preventScalingOnParentChanged;

		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			// Callers can move the control between parents without rescaling by wrapping the move
			// in BeginPreventScalingOnParentChanged and EndPreventScalingOnParentChanged.
			if (!DesignModeCheck.DesignMode && !this.preventScalingOnParentChanged) {
				this.ScaleToParentForm();
            }
        }

		private void ScaleToParentForm() {
			if (!this.isInitializing) {
				OpForm optimaForm = this.FindForm() as OpForm;
				if (optimaForm != null) {
					if (optimaForm.ScaleFactor != this.currentScale) {
						// For example, with a form factor of 1.5 by 1.5 and currentScale 1 by 1,
						// the ratio is 1.5. The call to base.Scale reaches ScaleControl, which
						// sets currentScale to 1.5, so a later parent change within the same form
						// finds equal factors and does nothing.
						SizeF scale = new SizeF(optimaForm.ScaleFactor.Width / this.currentScale.Width, optimaForm.ScaleFactor.Height / this.currentScale.Height);
						// Scaling stays true for the duration of base.Scale so that overriding
						// code can tell scaling is in progress. The finally block clears it even
						// if Scale throws.
						this.Scaling = true;
						try {
							base.Scale(scale);
						} finally {
							this.Scaling = false;
						}
					}
				}
			}
		}

		public void BeginPreventScalingOnParentChanged() {
            this.preventScalingOnParentChanged = true;
		}

		public void EndPreventScalingOnParentChanged() {
            this.preventScalingOnParentChanged = false;
        }

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
			base.ScaleControl(factor, specified);
			// This keeps currentScale cumulative: after factors of 1.25 and then 1.2 it is 1.5,
			// the product of the two.
			this.currentScale = new SizeF(this.currentScale.Width * factor.Width, this.currentScale.Height * factor.Height);
			this.ScaleSubcontrolsOnUserControl(factor);
		}

		protected virtual void ScaleSubcontrolsOnUserControl(SizeF factor) {
			// Children are rescaled explicitly only when this control sits inside another
			// OpBaseUserControl and ScaleChildren is true.
			if (this.ShouldScaleSubcontrolsOnUserControl) {
				if (this.ScaleChildren) {
					for (int i = 0; i < this.Controls.Count; ++i) {
						this.Controls[i].Scale(factor);
					}
				}
			}
		}

		protected virtual bool ShouldScaleSubcontrolsOnUserControl =>
			this.FindParentExclusive<OpBaseUserControl>() != null;

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected OpStatusMessageProvider uxStatusMessageProvider;
		protected OpLicenseComponent uxLicenseComponent;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager errMsgResManager = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpBaseUserControl));
			this.uxStatusMessageProvider = new OpStatusMessageProvider();
			this.uxLicenseComponent = new OpLicenseComponent(this.components);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// OpBaseUserControl
			// 
			errMsgResManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OpBaseUserControl";
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Disposes the container that holds the designer components, including the license
		/// component, before the base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region IView Members

        event EventHandler IView.Load {
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible {
			get { return Visible; }
		}

		#endregion
	}
}
