/*
 * A DevExpress tab page that also acts as an extender provider, giving other components two flags
 * per page. The outer flag controls whether controls, grid and tree-list columns and bar items are
 * visible while this page is shown. The inner flag marks controls that are moved into this page
 * when it is shown, so several pages can share one control. SetVisibleItems applies both flags and
 * records which controls it moved. OnBeforePageChanged and OnAfterPageChanged pass that record to
 * the anchor saver, so they use the result of the latest SetVisibleItems call. The caption and
 * images are kept apart from what is displayed: a raw caption is stored and may be auto-numbered,
 * and an image can come from a global resource key or be set directly.
 */
using AnchorManagement;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Columns;
using OpTabPageDesign;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.Customization;
using ParentVisibility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
	[ProvideProperty("OuterTabVisible", typeof(Component))]
	[ProvideProperty("InnerTabVisible", typeof(Component))]
	[Designer(typeof(OpTabPageDesigner))]
	public class OpTabPage : XtraTabPage, IGlobalResourceImageWithBackGround, Customization.ICustomizable, ISupportInitialize, IContextualTab, IExtenderProvider, IDefaultActionPerformer, ICaptureKeyControlContainer, ICaptureKeyControl, ICustomizationPreparable, IMoveContainer
	{
		#region Dynamic image logic

		/// <summary>
		/// Shared instance that reads and clears the local and serialized images of this page on
		/// its behalf.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager _imageFromGlobalResourceProvider;

		#endregion


		#region Fields
		/// <summary>
		/// Starts at 1 to match the DefaultValue(1) on TabContextId, so the designer does not
		/// serialize the default.
		/// </summary>
		private int _tabContextId = 1;
		private int _listContextId = 1;
		private Control _startupField;
		private string _text;
		/// <summary>
		/// Holds the inner flag: controls that SetVisibleItems reparents into this page when it
		/// becomes visible.
		/// </summary>
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<Component, bool> _showInTabDecider;
		/// <summary>
		/// Holds the outer flag: controls, columns and bar items that SetVisibleItems shows or
		/// hides for this page.
		/// </summary>
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<Component, bool> _tabVisibilityDecider;
		private readonly AnchorSaver _anchorSaver;
		/// <summary>
		/// Controls that the latest SetVisibleItems call moved into this page. The list is rebuilt
		/// on each call and handed to the anchor saver on a page change.
		/// </summary>
		private readonly List<Control> _historizationTabMovedComponents;
		/// <summary>
		/// Global resource key behind Image. A null value means the image was set directly, not
		/// from a key.
		/// </summary>
		private string _imageSerializationData;
		private string _backgroundImageSerializationData;

		#endregion

		public OpTabPage()
		{
			_imageFromGlobalResourceProvider = OpImageFromGlobalResourceManager.Instance;
			_anchorSaver = new AnchorSaver();
			_historizationTabMovedComponents = new List<Control>();
			_showInTabDecider = new ExtenderProviderSerializationDecisionMakingStrategy<Component, bool>(false, true);
			_tabVisibilityDecider = new ExtenderProviderSerializationDecisionMakingStrategy<Component, bool>(true, true);
		}

		#region Properties

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Behavior")]
		[Description("Kontrolka, która dostanie focusa przy pokazaniu tab paga, null - dostanie pierwsza edytowalna")]
		public Control StartupField
		{
			get { return _startupField; }
			set { _startupField = value; }
		}

		[DefaultValue(1)]
		[Description("Id kontekstowe dla tab page'a")]
		[Category("Behavior")]
		public int TabContextId
		{
			get { return _tabContextId; }
			set { _tabContextId = value; }
		}

		[Category("Behavior")]
		[DefaultValue(1)]
		[Description("Id contextu listy powiązanej z tab page'em")]
		public int ListContextId
		{
			get { return _listContextId; }
			set { _listContextId = value; }
		}
		#endregion

		#region ImageLogic

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[DefaultValue(null)]
		[Category("Appearance")]
		[Description("Gets or sets the image from local resources")]
		public Image ImageFromLocalResources
		{
			get
			{
				return _imageFromGlobalResourceProvider.GetImageFromLocalResources(this);
			}
			set
			{
				// A null assignment is ignored while a global key is set, so clearing the local
				// image cannot wipe out an image chosen from global resources. Any non-null value
				// replaces that key.
				if (value != null || _imageSerializationData == null)
				{
					base.Image = value;
					_imageSerializationData = null;
				}
			}
		}

		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[DefaultValue(null)]
		[Description("Gets or sets the image from global resources")]
		[Category("Appearance")]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string Image
		{
			get
			{
				return _imageSerializationData;
			}
			set
			{
				// The key is stored before the image is loaded, so Image reads back the key and
				// not the bitmap.
				_imageSerializationData = value;
				base.Image = ResourceManager.GetImage(value);
			}
		}

		[Description("Image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("Appearance")]
		public Image ImageBase
		{
			get { return base.Image; }
			set { base.Image = value; }
		}

		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Browsable(false)]
		public Image ImageSerialized
		{
			get
			{
				return _imageFromGlobalResourceProvider.GetImageSerialized(this);
			}
			set
			{
				base.Image = value;
			}
		}

		public void ClearImageFromGlobalResource(bool clearImage)
		{
			_imageFromGlobalResourceProvider.ClearImageRemoteResource(this, clearImage, ref _imageSerializationData);
		}

		[DefaultValue(null)]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		[Description("Gets or sets the background image from local resources")]
		public Image BackgroundImageFromLocalResource
		{
			get { return _imageFromGlobalResourceProvider.GetBackgroundImageFromLocalResource(this); }
			set
			{
				// Unlike ImageFromLocalResources, this setter always drops the stored key, even
				// when the value is null.
				base.BackgroundImage = value;
				_backgroundImageSerializationData = null;
			}
		}

		[Description("Gets or sets the background image from remote resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		public string BackgroundImage
		{
			get
			{
				return _backgroundImageSerializationData;
			}
			set
			{
				_backgroundImageSerializationData = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Description("Background image shown on control")]
		public Image BackgroundImageBase
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[Browsable(false)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image BackgroundImageSerialized
		{
			get
			{
				return _imageFromGlobalResourceProvider.GetBackgroundImageSerialized(this);
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			_imageFromGlobalResourceProvider.ClearBackgroundImageRemoteResource(this, clearImage, ref _backgroundImageSerializationData);
		}
		#endregion

		#region ICustomizationPreparable Members

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CustomizationInstance
		{
			get
			{
				return new DesignTimeOpTabPage();
			}
		}
		#endregion

		#region ISupportInitialize Members

		public void BeginInit()
		{
			// Both deciders are put into init mode together, matching the paired EndInit below.
			_showInTabDecider.BeginInit();
			_tabVisibilityDecider.BeginInit();
		}

		public void EndInit()
		{
			_showInTabDecider.EndInit();
			_tabVisibilityDecider.EndInit();
			// Applies the flags once loading is done. With a null changing page,
			// ShouldInitShowControl returns true. So if this page is not visible, every
			// outer-flagged component is shown. If it is visible, each component follows its own
			// flag.
			SetVisibleItems(Visible, null);

			if (!DesignModeCheck.DesignMode)
			{
				// Sets the header font usage for all four header states at once, outside design
				// mode only.
				Appearance.Header.Options.UseFont = Appearance.HeaderDisabled.Options.UseFont = Appearance.HeaderHotTracked.Options.UseFont = Appearance.HeaderActive.Options.UseFont = true;
			}
		}

		#endregion

		#region Visible

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (TabControl != null)
			{
				// The visibility change can shift the visible indexes, so all captions are
				// renumbered.
				TabControl.UpdateTabsText();
			}

			IEnumerable<IParentVisibilityListener> changableBtns = this.GetChildrenRecursive<IParentVisibilityListener>();
			// Notifies every nested descendant that listens for parent visibility changes, not
			// just the direct children.
			changableBtns.ForEach(c => c.OnParentVisibleChanged());
		}

		/// <summary>
		/// willBeWisible tells whether this page is being shown. changingPage is the page whose
		/// flags apply when this page is being hidden.
		/// </summary>
		protected internal void SetVisibleItems(bool willBeWisible, OpTabPage changingPage)
		{
			// Layout is suspended because many components may change visibility and parent in one
			// pass.
			SuspendLayout();

			// Outer visibility is only applied at run time, so all components stay visible in the
			// designer. Inner moves still happen in both modes.
			if (!DesignModeCheck.DesignMode)
			{
				foreach (KeyValuePair<Component, bool> de in _tabVisibilityDecider.Values)
				{
					Control control = de.Key as Control;
					BarItem barItem = de.Key as BarItem;
					GridColumn gridColumn = de.Key as GridColumn;

					// Example: page A is hidden while page B is shown. A component then takes B's
					// outer flag. When A itself is shown, the component takes A's own flag.
					bool visible = (willBeWisible && de.Value) || (!willBeWisible && ShouldInitShowControl(changingPage, de.Key));

					// Controls that sit directly in a sibling page are left alone here, because
					// the inner flag moves them instead of hiding them.
					if (control != null && !IsFirstLevelChild(control))
					{
						control.Visible = visible;
					}

					if (gridColumn != null)
					{
						gridColumn.Visible = visible;
					}

					TreeListColumnHelper.SetTreeListColumnVisible(de.Key, visible);

					if (barItem != null)
					{
						// Bar items have no Visible flag, so the result is mapped to Always or
						// Never.
						barItem.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
					}
				}
			}

			_historizationTabMovedComponents.Clear();

			foreach (KeyValuePair<Component, bool> keyValue in _showInTabDecider.Values)
			{
				Control control = keyValue.Key as Control;
				// Controls are only moved in when this page is being shown. Hiding a page never
				// moves them back out.
				bool move = willBeWisible && keyValue.Value;

				// A control is moved only if it has no parent or sits directly in a page of the
				// same tab control, and only if it is not here already. This keeps repeated calls
				// from re-recording it.
				if (control != null && move && SupportsMove(control) && control.Parent != ContainerControl)
				{
					_historizationTabMovedComponents.Add(control);
					control.Parent = ContainerControl;
					// Moves the control to the top of the z-order, so it is not covered by this
					// page's own children.
					control.BringToFront();
				}
			}

			ResumeLayout();
		}

		private bool ShouldInitShowControl(OpTabPage pageBeingShown, Component component)
		{
			// A null page means no other page takes over, so the component defaults to visible.
			return pageBeingShown == null || pageBeingShown._tabVisibilityDecider.GetValue(component);
		}
		
		private Control ContainerControl
		{
			get { return this; }
		}

		protected internal void OnBeforePageChanged()
		{
			if (!DesignModeCheck.DesignMode)
			{
				// Uses the moved-controls list from the latest SetVisibleItems call. It must come
				// before OnAfterPageChanged, which calls RestoreAnchors.
				_anchorSaver.AnchorControls(_historizationTabMovedComponents);
			}
		}

		protected internal void OnAfterPageChanged()
		{
			if (!DesignModeCheck.DesignMode)
			{
				_anchorSaver.RestoreAnchors();
			}
		}
		#endregion

		#region InnerPageVisible

		[Category("Widoczność na TabPage dla kotrolek będących dziećmi TabPage")]
		[Description("Czy dla danego TabPage kontrolka jest widoczna")]
		public bool GetInnerTabVisible(Component component)
		{
			return _showInTabDecider.GetValue(component);
		}

		public void SetInnerTabVisible(Component component, bool visible)
		{
			// Only controls can be moved, so the inner flag is silently ignored for columns and
			// bar items.
			if (component is Control)
			{
				_showInTabDecider.SetValue(component, visible);
			}
		}

		private bool ShouldSerializeInnerTabVisible(Component component)
		{
			return _showInTabDecider.ShouldSerializeValue(component);
		}

		private void ResetInnerTabVisible(Component component)
		{
			_showInTabDecider.ResetValue(component);
		}

		#endregion

		#region OuterPageVisible

		[Description("Czy dla danego TabPage kontrolka jest widoczna")]
		[Category("Widoczność na TabPage dla kotrolek nie będących dziećmi TabPage")]
		public bool GetOuterTabVisible(Component component)
		{
			return _tabVisibilityDecider.GetValue(component);
		}

		public void SetOuterTabVisible(Component component, bool visible)
		{
			// The value is stored for every component type before the column-specific options
			// below are applied.
			_tabVisibilityDecider.SetValue(component, visible);

			OpGridColumn column1 = component as OpGridColumn;
			OpTreeListColumn column2 = component as OpTreeListColumn;

			if (column1 != null)
			{
				// The flag can only switch off the grid column's show/hide option. Setting visible
				// to true never turns it back on.
				column1.OptionsColumn.AllowShowHide = column1.OptionsColumn.AllowShowHide && visible;
			}

			if (column2 != null)
			{
				// A tree-list column marked for outer visibility is removed from the customization
				// form whether the flag is true or false.
				column2.OptionsColumn.AllowMoveToCustomizationForm = false;
				column2.OptionsColumn.ShowInCustomizationForm = false;
			}
		}

		private bool ShouldSerializeOuterTabVisible(Component component)
		{
			return _tabVisibilityDecider.ShouldSerializeValue(component);
		}

		private void ResetOuterTabVisible(Component component)
		{
			_tabVisibilityDecider.ResetValue(component);
		}
		#endregion

		[Browsable(false)]
		public OpTabControl TabControl
		{
			// Null while the page has no owner, or when the owner is not an OpTabControl. Many
			// members below check for this.
			get { return base.TabControl as OpTabControl; }
		}

		[Description("Tryb tylko do odczytu został zmieniony.")]
		[Category("Behavior")]
		public event EventHandler PageVisibleChanged
		{
			// Handlers are stored in the component's event list under a static key, not in a
			// delegate field.
			add { Events.AddHandler(PageVisibleChangedEvent, value); }
			remove { Events.RemoveHandler(PageVisibleChangedEvent, value); }
		}

		protected void OnPageVisibleChanged(EventArgs e)
		{
			EventHandler handler = Events[PageVisibleChangedEvent] as EventHandler;

			if (handler != null) handler(this, e);
		}

		public override bool PageVisible
		{
			get
			{
				return base.PageVisible;
			}
			set
			{
				// Nothing runs when the value does not change, so the event is raised only on a
				// real change.
				if (base.PageVisible != value)
				{
					base.PageVisible = value;
					// The protected hook runs first (renumbering and the container style), then
					// subscribers are notified.
					OnPageVisibleChanged();
					OnPageVisibleChanged(EventArgs.Empty);
				}
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (TabControl != null)
			{
				TabControl.UpdateTabsText();
			}
		}

		protected virtual void OnPageVisibleChanged()
		{
			if (TabControl != null)
			{
				TabControl.UpdateTabsText();
			}

			// The page counts as a container control only while it is visible.
			SetStyle(ControlStyles.ContainerControl, PageVisible);
		}

		private readonly static object PageVisibleChangedEvent = new object();

		#region Text Related Code

		[Browsable(true)]
		[Description("Gets or sets the tab page's caption.")]
		[Category("Appearance")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			// Returns the caption as set (empty while none is: the window layer takes it as the
			// handle's caption and refuses null). The displayed, possibly numbered caption is kept
			// in base.Text.
			get { return _text ?? string.Empty; }
			set
			{
				// The raw caption is kept apart, so renumbering never feeds an old number back
				// into the text.
				_text = value;
				UpdateText();
			}
		}

		protected string BaseText
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		protected internal int VisibleIndex
		{
			// Returns -1 when the page has no tab control. In that case UpdateText does not use
			// the auto-numbering branch.
			get { return TabControl == null ? -1 : TabControl.TabPages.GetVisibleIndex(this); }
		}

		protected internal void UpdateText()
		{
			int visibleIndex = VisibleIndex;
			// Examples with AutoNumberTabs on and caption "Data": index 3 gives "&3 Data", with an
			// ampersand prefix only for 1 to 9. Index 12 gives "12 Data". Index 0 gives " Data"
			// with a leading space. With auto-numbering off, the raw caption is used.
			string newText = TabControl != null && TabControl.AutoNumberTabs
								  ? String.Format("{0}{1} {2}",
												  visibleIndex < 10 && visibleIndex > 0 ? "&" : String.Empty,
												  visibleIndex > 0 ? visibleIndex.ToString() : String.Empty,
												  _text)
								  : _text;

			base.Text = newText;
		}
		#endregion

		#region IExtenderProvider Members

		public bool CanExtend(object extendee)
		{
			// The tab control must be initialized.
			if (TabControl == null) return false;

			// A component that implements IInsensitiveToExtenderProvider is excluded even when its
			// type would qualify.
			bool result = (IsExtendable_Control(extendee) || IsExtendable_Column(extendee) || IsExtendable_TreeListColumn(extendee) || IsExtendable_BarItem(extendee)) &&
					  !(extendee is IInsensitiveToExtenderProvider);

			return result;
		}

		private bool IsExtendable_BarItem(object extendee)
		{
			BarItem column = extendee as BarItem;
			return column != null;
		}

		private bool IsExtendable_Column(object extendee)
		{
			GridColumn column = extendee as GridColumn;
			// A grid column qualifies only once it belongs to a view that is attached to a grid
			// control.
			return column != null && column.View != null && column.View.GridControl != null;
		}

		private bool IsExtendable_TreeListColumn(object extendee)
		{
			TreeListColumn column = extendee as TreeListColumn;
			return column != null && column.TreeList != null;
		}

		private bool IsExtendable_Control(object extendee)
		{
			Control c = extendee as Control;
			// The tab control, any tab page, forms, and the tab control's own ancestors are
			// excluded. Hiding or moving any of these would hide or move this page itself.
			return c != null && c != TabControl && !(c is XtraTabPage) && !(c is Form) &&
				   !IsMyParent(TabControl, c);
		}

		private bool IsFirstLevelChild(Control control)
		{
			// Returns false if the control, its parent, or this page is not yet parented.
			if (control.Parent == null || control.Parent.Parent == null || Parent == null) return false;
			// True when the control's grandparent is this page's tab control, that is, when the
			// control sits directly in a container owned by the same tab control.
			return control.Parent.Parent == Parent;
		}

		private bool SupportsMove(Control control)
		{
			// An unparented control, or one directly in a sibling page, can be moved. Anything
			// nested deeper stays where it is.
			return control.Parent == null || IsFirstLevelChild(control);
		}

		private static bool IsMyParent(Control ancestor, Control child)
		{
			if (ancestor == null)
			{
				return false;
			}

			// Walks up from the start control and checks whether the candidate is one of its
			// ancestors. The walk stops at a Form or at the top of the tree.
			Control parent = ancestor.Parent;
			return parent != null &&
					child != null &&
					!(parent is Form) &&
					(parent == child ||
					IsMyParent(parent, child));
		}

		private bool IsChangableControl(Control control)
		{
			Control parent = control.Parent;
			// True when a walk up the parent chain reaches this page's tab control.
			return TabControl != null &&
					parent != null &&
					(parent == TabControl || IsChangableControl(parent));
		}

		private bool ChangableControl(Component c)
		{
			Control control = c as Control;
			return control != null && IsChangableControl(control);
		}
		#endregion

		#region IDefaultActionPerformer Members

		bool ICaptureKeyControl.SupportProcessKey(KeyEventArgs e)
		{
			// The page never handles keys itself, so ProcessKey is left empty.
			return false;
		}

		void ICaptureKeyControl.ProcessKey(KeyEventArgs e)
		{
		}

		public bool PerformDefaultAction()
		{
			if (TabControl != null)
			{
				// Selecting the page is the default action. It fails only when the page has no
				// OpTabControl owner.
				TabControl.SelectedTabPage = this;
				return true;
			}
			return false;
		}
		#endregion

		#region ICustomizationPreparable Members

		List<Control> ICustomizationPreparable.BeforeCustomization()
		{
			// Both deciders are merged, so a control that has both flags appears twice in the
			// list.
			List<Control> controls = _showInTabDecider.Values.Keys.OfType<Control>().ToList();
			controls.AddRange(_tabVisibilityDecider.Values.Keys.OfType<Control>());
			return controls;
		}

		void ICustomizationPreparable.AfterCustomization(Control clone)
		{
			// A direct cast, so a clone that is not an OpTabPage raises InvalidCastException.
			OpTabPage page = (OpTabPage) clone;

			TransferInnerOldComponentsTabDecider(_showInTabDecider.Values, page._showInTabDecider.Values, clone);
			TransferInnerOldComponentsTabDecider(_tabVisibilityDecider.Values, page._tabVisibilityDecider.Values, clone);
		}

		private void TransferInnerOldComponentsTabDecider(IEnumerable<KeyValuePair<Component, bool>> orginalVals, IDictionary<Component, bool> cloneDecider,
			Control clone)
		{
			foreach (KeyValuePair<Component, bool> pair in orginalVals)
			{
				Control control = pair.Key as Control;

				if (control != null)
				{
					// Controls are matched by Name across the clone's whole form, recursively, and
					// the first match wins. Columns and bar items are not carried over.
					Control[] controls = clone.FindForm().Controls.Find(control.Name, true);

					if (controls.Length != 0)
					{
						cloneDecider.Add(controls[0], pair.Value);
					}
				}
			}
		}

		#endregion

		internal void HidePageAsync()
		{
			// BeginInvoke queues the hide on the UI thread, so the page is hidden after the
			// current message is done, not during the call. This needs the page's handle to exist.
			BeginInvoke(new MethodInvoker(ProcMakePageVisibleFalse));
		}

		private void ProcMakePageVisibleFalse()
		{
			PageVisible = false;
		}

		#region IMoveContainer Members

		IEnumerable<Control> IMoveContainer.MovedControls
		{
			// Returns only those values of the inner decider's Controls collection that are
			// Control instances.
			get { return _showInTabDecider.Controls.Select(c => c.Value).OfType<Control>(); }
		}

		#endregion
	}
}
