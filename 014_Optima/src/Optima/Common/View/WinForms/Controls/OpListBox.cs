/*
 * A DevExpress list box whose background image can be chosen by global-resource name, and which
 * plugs into filtering and edit-value code through several interfaces. The background members
 * follow the same pattern as the image control: a string name field, the inherited BackgroundImage
 * filled from ResourceManager.GetImage, and a shared manager for local, serialized and clearing
 * work. The selected value serves as the edit value. Each selection-index change raises
 * RefreshFiltering and then AfterEditValueChanged. Locking turns off selection and user mouse
 * styles and drops mouse button messages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Contracts2;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls {
	[ToolboxItem(true)]
	public class OpListBox : ListBoxControl, IGlobalResourceBackgroundImage, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, ILockable {
		private readonly OpImageFromGlobalResourceManager _manager;
		private string _backGroundImageRemoteResource;
		
		public OpListBox() {
			_manager = OpImageFromGlobalResourceManager.Instance;
			_locked = false;
			_backGroundImageRemoteResource = null;
		}

		[Category("Appearance")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Description("Gets or sets the background image from local resources")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BackgroundImageFromLocalResource {
			get {
				return _manager.GetBackgroundImageFromLocalResource(this);
			}
			// Sets the background directly and forgets any name, even when value is null.
			set {
				base.BackgroundImage = value;
				_backGroundImageRemoteResource = null;
			}
		}

		[Localizable(true)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Description("Gets or sets the background image from remote resources")]
		public string BackgroundImage {
			get {
				return _backGroundImageRemoteResource;
			}
			set {
				_backGroundImageRemoteResource = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[Category("Appearance")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Background image shown on control")]
		public Image BackgroundImageBase {
			get => base.BackgroundImage;
			set => base.BackgroundImage = value;
		}

		[Browsable(false)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image BackgroundImageSerialized {
			get {
				return _manager.GetBackgroundImageSerialized(this);
			}
			set {
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage) {
			_manager.ClearBackgroundImageRemoteResource(this, clearImage, ref _backGroundImageRemoteResource);
		}
		#region IFilterElementControl
		/// <summary>
		/// Edit-value callers read and write SelectedValue, and their change handlers are attached
		/// to SelectedValueChanged itself.
		/// </summary>
		object IEditValueView.EditValue {
			get { return SelectedValue; }
			set { SelectedValue = value; }
		}
		event EventHandler IEditValueView.EditValueChanged {
			add { SelectedValueChanged += value; }
			remove { SelectedValueChanged -= value; }
		}
		/// <summary>
		/// Handlers are kept in this control's Events list under a static key, so each control has
		/// its own handlers while every instance shares the key.
		/// </summary>
		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering {
			add { Events.AddHandler(_refreshFilteringHandler, value); }
			remove { Events.RemoveHandler(_refreshFilteringHandler, value); }
		}
		/// <summary>
		/// Raises with RefreshFilteringEventArgs.Empty, and does nothing when no handler was added.
		/// </summary>
		private void OnRefreshFiltering() {
			var handler = (EventHandler<RefreshFilteringEventArgs>)Events[_refreshFilteringHandler];
			if (handler != null) {
				handler(this, RefreshFilteringEventArgs.Empty);
			}
		}

		private bool _locked;
		bool IEditValueView.Visible => this.Visible;
		bool ILockable.Locked {
			get { return _locked; }
			// Both styles are off while locked and back on when unlocked; WndProc additionally
			// drops clicks while _locked is true.
			set {
				_locked = value;
				SetStyle(ControlStyles.Selectable, !_locked);
				SetStyle(ControlStyles.UserMouse, !_locked);
			}
		}
		protected override void WndProc(ref Message m) {
			// While locked, mouse button messages are ignored so clicks do not change the selection.
			if (_locked && m.Msg >= 0x201 && m.Msg <= 0x209) {
				return;
			}
			base.WndProc(ref m);
		}
		string INamedValue.Name => this.Name;

		/// <summary>
		/// Static keys into the Events list, identical for every instance.
		/// </summary>
		private readonly static object _refreshFilteringHandler = new object();
		private readonly static object _afterEditValueChangedHandler = new object();
		public event EventHandler AfterEditValueChanged {
			add {
				base.Events.AddHandler(_afterEditValueChangedHandler, value);
			}
			remove {
				base.Events.RemoveHandler(_afterEditValueChangedHandler, value);
			}
		}
		/// <summary>
		/// Public, so outside code can raise AfterEditValueChanged too; it does nothing without
		/// handlers.
		/// </summary>
		public void OnAfterEditValueChanged(EventArgs e) {
			EventHandler eventHandler = (Events[_afterEditValueChangedHandler] as EventHandler);
			if (eventHandler != null) {
				eventHandler(this, e);
			}
		}
		/// <summary>
		/// Base listeners see the new index first, then RefreshFiltering is raised, and
		/// AfterEditValueChanged runs last, after the filter event.
		/// </summary>
		protected override void RaiseSelectedIndexChanged() {
			base.RaiseSelectedIndexChanged();
			OnRefreshFiltering();
			OnAfterEditValueChanged(EventArgs.Empty);
		}
		#endregion
	}
}
