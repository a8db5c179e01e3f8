/*
 * Sets up a DevExpress check-box repository item and registers it as "OpCheckBox". Its edit values
 * default to 1 and 0 instead of booleans, and its caption defaults to empty. The checked,
 * unchecked and grayed pictures each come in four forms: a global resource name, a local-resources
 * image, the base image itself and a serialized image. Setting the name loads the image through
 * ResourceManager.GetImage and stores the name. Setting a local image writes the base image and
 * drops the name. Getters for the local and serialized forms go through the shared
 * OpImageFromGlobalResourceManager. Edit value changes also refresh filtering on the owner and
 * raise AfterEditValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.Utils.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Design.Editors;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using IGlobalResourcePictureCheckedUnchecked = Priteno.Common.View.WinForms.Controls.IGlobalResourcePictureCheckedUnchecked;
using IGlobalResourcePictureCheckedUncheckedGrayed = Priteno.Common.View.WinForms.Controls.IGlobalResourcePictureCheckedUncheckedGrayed;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	[UserRepositoryItem("Register")]
	public class OpCheckBoxRepositoryItem : RepositoryItemCheckEdit, IGlobalResourcePictureCheckedUncheckedGrayed, IGlobalResourcePictureCheckedUnchecked, IGridColumnRepositoryItem {
		/// <summary>
		/// Taken from the shared OpImageFromGlobalResourceManager.Instance in the constructor; each
		/// call passes this item so the manager can read its pictures.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager _imageManager;
		private readonly ErrorTextHelper _errorTextHelper;
		/// <summary>
		/// Global resource name behind the checked picture; the local-resources setter sets it back
		/// to null.
		/// </summary>
		private string _pictureCheckedResource;
		private string _pictureUncheckedResource;
		private string _pictureGrayedResource;
		/// <summary>
		/// One key object shared by every instance; it identifies the AfterEditValueChanged
		/// handlers in each item's Events list.
		/// </summary>
		private static readonly object AfterEditValueChangedKey;
		private IBestFittableGridColumn _columnForBestFit;

		/// <summary>
		/// Runs once, before first use of the type, so the editor is registered before any
		/// OpCheckBox is created.
		/// </summary>
		static OpCheckBoxRepositoryItem() {
			AfterEditValueChangedKey = new object();
			Register();
		}
		public OpCheckBoxRepositoryItem() {
			_imageManager = OpImageFromGlobalResourceManager.Instance;
			_pictureCheckedResource = null;
			_pictureUncheckedResource = null;
			_pictureGrayedResource = null;
			_columnForBestFit = null;
			_errorTextHelper = new ErrorTextHelper(this);
			// The checked and unchecked edit values are the integers 1 and 0, matching the
			// DefaultValue attributes on the redeclared properties below.
			ValueChecked = 1;
			ValueUnchecked = 0;
			Caption = string.Empty;
			// Caption and FullFocusRect get their own defaults here, and the redeclared properties
			// carry the same values in DefaultValue.
			FullFocusRect = true;
		}
		protected override void OnOwnerEditChanged() {
			base.OnOwnerEditChanged();
			_errorTextHelper.Retatch();
		}
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			if(item is OpCheckBoxRepositoryItem source) {
				// Copies the source's AfterEditValueChanged handlers so a cloned item notifies the
				// same listeners.
				Events.AddHandler(AfterEditValueChangedKey, source.Events[AfterEditValueChangedKey]);
			}
		}
		public static void Register() =>
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpCheckBox", typeof(OpCheckBox), typeof(OpCheckBoxRepositoryItem), typeof(OpCheckBoxViewInfo), new OpCheckBoxPainter(), true, EditImageIndexes.CheckEdit, typeof(CheckEditAccessible)));
		public override string EditorTypeName => "OpCheckBox";
		/// <summary>
		/// Redeclared only to attach DefaultValue(1) and designer editors; get and set pass
		/// straight to the base property.
		/// </summary>
		[TypeConverter(typeof(ObjectEditorTypeConverter)), Editor(typeof(UIObjectEditor), typeof(UITypeEditor)), DefaultValue(1)]
		[Description("Gets or sets a value corresponding to the editor's checked state."), Category("Behavior")]
		public new object ValueChecked{
			get => base.ValueChecked;
			set => base.ValueChecked = value;
		}
		[TypeConverter(typeof(ObjectEditorTypeConverter)), Editor(typeof(UIObjectEditor), typeof(UITypeEditor)), DefaultValue(0)]
		[Description("Gets or sets a value corresponding to the unchecked state of a check editor."), Category("Behavior")]
		public new object ValueUnchecked {
			get => base.ValueUnchecked;
			set => base.ValueUnchecked = value;
		}
		[Description("Gets or sets a value indicating whether a focus rectangle is drawn round the entire client region or around the caption text only."), Category("Appearance")]
		[DefaultValue(true)]
		public new bool FullFocusRect {
			get => base.FullFocusRect;
			set => base.FullFocusRect = value;
		}
		[Browsable(false)]
		public new OpCheckBox OwnerEdit => base.OwnerEdit as OpCheckBox;
		protected override void RaiseEditValueChangedCore(EventArgs e) {
			base.RaiseEditValueChangedCore(e);
			// Order matters: base listeners run first, then the owner refreshes filtering, then
			// AfterEditValueChanged handlers see the new value.
			OwnerEdit.RaiseRefreshFiltering();
			OnAfterEditValueChanged(e);
		}
		/// <summary>
		/// DefaultValue("") matches the constructor, so an empty caption is not written out by the
		/// designer.
		/// </summary>
		[Localizable(true), DefaultValue(""), Description("Gets or sets the text label associated with a check editor. - Default value zmieniony z 'Check' na ''"), Category("Appearance")]
		public new string Caption {
			get => base.Caption;
			set => base.Caption = value;
		}
		[Localizable(true), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets the PictureChecked from local resources"), Category("Appearance"), RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureCheckedFromLocalResources {
			// Reads go through the image manager. Writes set the base image directly and clear the
			// stored resource name, so the picture is no longer tied to a global resource.
			get => _imageManager.GetPictureCheckedFromLocalResources(this);
			set {
				base.PictureChecked = value;
				_pictureCheckedResource = null;
			}
		}
		[Description("Gets or sets the PictureChecked from global resources"), Category("Appearance"), DefaultValue(null)]
		[Localizable(true), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)), RefreshProperties(RefreshProperties.Repaint)]
		public new string PictureChecked {
			get => _pictureCheckedResource;
			set {
				_pictureCheckedResource = value;
				base.PictureChecked = ResourceManager.GetImage(value);
			}
		}
		[Description("PictureChecked shown on control"), Category("Appearance"), ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image PictureCheckedBase {
			get => base.PictureChecked;
			set => base.PictureChecked = value;
		}
		[DefaultValue(null), Localizable(true), Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureCheckedSerialized {
			get => _imageManager.GetPictureCheckedSerialized(this);
			set => base.PictureChecked = value;
		}
		public void ClearPictureCheckedFromGlobalResource(bool clearImage) {
			// The field is passed by ref so the manager can reset the stored name; clearImage is
			// passed through to decide whether the image goes too.
			_imageManager.ClearPictureCheckedRemoteResource(this, clearImage, ref _pictureCheckedResource);
		}
		[Description("Gets or sets the PictureUnchecked from local resources"), Localizable(true), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureUncheckedFromLocalResources {
			// Works like the checked variant: the setter replaces the base unchecked image and
			// drops the global resource name.
			get => _imageManager.GetPictureUncheckedFromLocalResources(this);
			set {
				base.PictureUnchecked = value;
				_pictureUncheckedResource = null;
			}
		}
		[Category("Appearance"), Localizable(true), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)), DefaultValue(null), Description("Gets or sets the PictureUnchecked from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public new string PictureUnchecked {
			get => _pictureUncheckedResource;
			set {
				_pictureUncheckedResource = value;
				base.PictureUnchecked = ResourceManager.GetImage(value);
			}
		}
		[ReadOnly(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("PictureChecked shown on control")]
		public Image PictureUncheckedBase {
			get => base.PictureUnchecked;
			set => base.PictureUnchecked = value;
		}
		[DefaultValue(null), Localizable(true), Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureUncheckedSerialized {
			// Setter writes the base unchecked image directly and leaves the stored resource name
			// as it is.
			get => _imageManager.GetPictureUncheckedSerialized(this);
			set => base.PictureUnchecked = value;
		}
		public void ClearPictureUncheckedFromGlobalResource(bool clearImage) {
			// Lets the image manager clear or keep the unchecked image and reset the stored name
			// through the ref field.
			_imageManager.ClearPictureUncheckedRemoteResource(this, clearImage, ref _pictureUncheckedResource);
		}
		[Description("Gets or sets the PictureGrayed from local resources"), Category("Appearance"), Localizable(true)]
		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureGrayedFromLocalResources {
			// Setter replaces the base grayed image and sets the grayed resource name back to
			// null.
			get => _imageManager.GetPictureGrayedFromLocalResources(this);
			set {
				base.PictureGrayed = value;
				_pictureGrayedResource = null;
			}
		}
		[Description("Gets or sets the PictureGrayed from global resources"), Localizable(true), DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)), Category("Appearance"), RefreshProperties(RefreshProperties.Repaint)]
		public new string PictureGrayed {
			get => _pictureGrayedResource;
			set {
				_pictureGrayedResource = value;
				base.PictureGrayed = ResourceManager.GetImage(value);
			}
		}
		[Description("PictureChecked shown on control"), ReadOnly(true), Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image PictureGrayedBase {
			get => base.PictureGrayed;
			set => base.PictureGrayed = value;
		}
		[Browsable(false), DefaultValue(null), Localizable(true), RefreshProperties(RefreshProperties.Repaint)]
		public Image PictureGrayedSerialized {
			get => _imageManager.GetPictureGrayedSerialized(this);
			set => base.PictureGrayed = value;
		}
		public void ClearPictureGrayedFromGlobalResource(bool clearImage) {
			// Lets the image manager clear the grayed picture's resource name, and the image
			// itself when clearImage is true.
			_imageManager.ClearPictureGrayedRemoteResource(this, clearImage, ref _pictureGrayedResource);
		}
		[DefaultValue(false)]
		public override bool ReadOnly {
			get => base.ReadOnly;
			set {
				base.ReadOnly = value;
				// At run time ReadOnly also disables the owner control, and clearing it enables
				// the control again. In design mode, or with no owner, only the flag changes.
				if(!DesignModeCheck.DesignMode && OwnerEdit != null)
					OwnerEdit.Enabled = !value;
			}
		}
		public event EventHandler AfterEditValueChanged {
			add => Events.AddHandler(AfterEditValueChangedKey, value);
			remove => Events.RemoveHandler(AfterEditValueChangedKey, value);
		}
		public void OnAfterEditValueChanged(EventArgs e) {
			// Public so callers can raise the event by hand. Handlers are looked up in the Events
			// list, and a missing entry means nothing is called.
			EventHandler handler = Events[AfterEditValueChangedKey] as EventHandler;
			if(handler != null)
				handler(this, e);
		}
		/// <summary>
		/// Implemented explicitly, so the grid column can only be read or set through an
		/// IGridColumnRepositoryItem reference.
		/// </summary>
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit {
			get => _columnForBestFit;
			set => _columnForBestFit = value;
		}
	}
}
