/*
 * Popup menu that adds a default item with its own click event, per-item parameters that raise
 * ParameterActionRequested on click, a RibbonChanged notification, recursive removal of links and
 * items from the ribbon manager, and focus on the first visible link when the menu opens after
 * keyboard input. Process-wide mouse and keyboard hooks, started once in the static constructor
 * and stopped on application exit, record in a static flag shared by all instances whether the
 * last input came from the keyboard. Every constructor sets the same defaults, including turning
 * off the ribbon quick-access toolbar menu.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Editors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.Ribbon;
using Keyboard;
using MouseHooks;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
namespace Optima.Common.View.WinForms.Components;

[ProvideProperty("Parameter", typeof(BarItem))]
public class OpPopupMenu : PopupMenu, IExtenderProvider
{
	private static readonly object DefaultItemClickEventKey;

	private static readonly object ParameterActionRequestedEventKey;

	private static readonly object RibbonChangedEventKey;

	private readonly ExtenderProviderSerializationDecisionMakingStrategy<BarItem, object> parameters;

	private BarItem defaultItem;

	private object tag;

	private bool parameterActionEnabled;

	private static MouseHook mouseHook;

	private static KeyboardHook keyboardHook;

	/// <summary>
	/// Set to true by any key-down and to false by any mouse-down the hooks see; OnPopup reads it
	/// to decide whether to move focus into the menu.
	/// </summary>
	private static bool lastInputFromKeyboard;

	public OpPopupMenu()
	{
		parameters = new ExtenderProviderSerializationDecisionMakingStrategy<BarItem, object>(null, false);
		defaultItem = null;
		tag = null;
		parameterActionEnabled = false;
		base.AllowRibbonQATMenu = false;
	}

	static OpPopupMenu()
	{
		DefaultItemClickEventKey = new object();
		ParameterActionRequestedEventKey = new object();
		RibbonChangedEventKey = new object();
		lastInputFromKeyboard = false;
		StartHooks();
		// Stopping the hooks on application exit pairs with the single start in this static
		// constructor.
		Application.ApplicationExit += OnApplicationExit;
	}

	private static void OnApplicationExit(object sender, EventArgs e)
	{
		// Unsubscribes first, so the hooks are stopped only once.
		Application.ApplicationExit -= OnApplicationExit;
		StopHooks();
	}

	static void StartHooks()
	{
		mouseHook = new MouseHook();
		keyboardHook = new KeyboardHook();
		mouseHook.AddMouseDown(new Hooks.MouseHookEventHandler(OnMouseButtonPressed));
		keyboardHook.AddKeyDown(new KeyEventHandler(TracklessKeyPressed));
		mouseHook.Start();
		keyboardHook.Start();
	}

	private static void TracklessKeyPressed(object sender, KeyEventArgs e)
	{
		lastInputFromKeyboard = true;
	}

	private static void OnMouseButtonPressed(object sender, Hooks.MouseHookEventArgs e)
	{
		lastInputFromKeyboard = false;
	}

	static void StopHooks()
	{
		// Removing with new delegates works because delegates to the same static method compare
		// equal.
		mouseHook.RemoveMouseDown(new Hooks.MouseHookEventHandler(OnMouseButtonPressed));
		keyboardHook.RemoveKeyDown(new KeyEventHandler(TracklessKeyPressed));
		mouseHook.Dispose();
		keyboardHook.Dispose();
	}

	public OpPopupMenu(BarManager manager)
		: base(manager)
	{
		parameters = new ExtenderProviderSerializationDecisionMakingStrategy<BarItem, object>(null, false);
		defaultItem = null;
		tag = null;
		parameterActionEnabled = false;
		base.AllowRibbonQATMenu = false;
	}

	public OpPopupMenu(RibbonControl ribbon)
	{
		parameters = new ExtenderProviderSerializationDecisionMakingStrategy<BarItem, object>(null, false);
		defaultItem = null;
		tag = null;
		parameterActionEnabled = false;
		base.Ribbon = ribbon;
		base.AllowRibbonQATMenu = false;
	}

	public OpPopupMenu(IContainer container)
		: base(container)
	{
		parameters = new ExtenderProviderSerializationDecisionMakingStrategy<BarItem, object>(null, false);
		defaultItem = null;
		tag = null;
		parameterActionEnabled = false;
		base.AllowRibbonQATMenu = false;
	}

	public bool CanExtend(object extendee)
	{
		// The Parameter property is offered only while ParameterActionEnabled is true, and only
		// for bar items.
		return parameterActionEnabled && extendee is BarItem;
	}

	[Description("Klikniecie w domyślny element w menu.")]
	[Category("Behavior")]
	public event EventHandler DefaultItemClick
	{
		add
		{
			base.Events.AddHandler(DefaultItemClickEventKey, value);
		}
		remove
		{
			base.Events.RemoveHandler(DefaultItemClickEventKey, value);
		}
	}

	/// <summary>Raised with a ValueEventArgs&lt;object&gt; that holds the clicked item's Parameter.</summary>
	[Description("Klikniecie w domyślny element w menu.")]
	[Category("Behavior")]
	public event EventHandler ParameterActionRequested
	{
		add
		{
			base.Events.AddHandler(ParameterActionRequestedEventKey, value);
		}
		remove
		{
			base.Events.RemoveHandler(ParameterActionRequestedEventKey, value);
		}
	}

	public event EventHandler<RibbonChangedEventArgs> RibbonChanged
	{
		add
		{
			base.Events.AddHandler(RibbonChangedEventKey, value);
		}
		remove
		{
			base.Events.RemoveHandler(RibbonChangedEventKey, value);
		}
	}

	[DefaultValue(null)]
	[Category("Behavior")]
	[Description("Domyślny element w menu. Wykorzystywany np. przez DropDownButton.")]
	public BarItem DefaultItem
	{
		get
		{
			return defaultItem;
		}
		set
		{
			// The click handler is removed from the previous default item, so only the current one
			// raises DefaultItemClick.
			if (defaultItem != null)
			{
				defaultItem.ItemClick -= new ItemClickEventHandler(OnDefaultItemClick);
			}
			defaultItem = value;
			if (defaultItem != null)
			{
				defaultItem.ItemClick += new ItemClickEventHandler(OnDefaultItemClick);
			}
		}
	}

	[DefaultValue(false)]
	public bool ParameterActionEnabled
	{
		get
		{
			return parameterActionEnabled;
		}
		set
		{
			parameterActionEnabled = value;
		}
	}

	[Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
	[Category("Data")]
	[TypeConverter(typeof(ObjectEditorTypeConverter))]
	[Description("Wartość parametru dla opcji menu")]
	public object GetParameter(BarItem item)
	{
		return parameters.GetValue(item);
	}

	public void SetParameter(BarItem item, object value)
	{
		parameters.SetValue(item, value);
		// This is a reference comparison. When the stored value equals the item's default, the
		// click handler is removed; otherwise it is removed and added again, so an item never
		// holds it twice.
		if (parameters.DefaultValue(item) == value)
		{
			item.ItemClick -= new ItemClickEventHandler(ItemClickForParameters);
		}
		else
		{
			item.ItemClick -= new ItemClickEventHandler(ItemClickForParameters);
			item.ItemClick += new ItemClickEventHandler(ItemClickForParameters);
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool AllowRibbonQATMenu
	{
		get
		{
			return base.AllowRibbonQATMenu;
		}
		set
		{
			base.AllowRibbonQATMenu = value;
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new object Tag
	{
		// Hides the base Tag behind a private field that is hidden from the designer and not
		// serialized.
		get
		{
			return tag;
		}
		set
		{
			tag = value;
		}
	}

	public override ISite Site
	{
		get
		{
			return base.Site;
		}
		set
		{
			base.Site = value;
			// Only in design mode is the ribbon taken from the root container when the menu is
			// sited.
			if (DesignModeCheck.DesignMode)
			{
				Ribbon = ContainerControlFinder.GetContainerRibbon(value);
			}
		}
	}

	public override RibbonControl Ribbon
	{
		get
		{
			return base.Ribbon;
		}
		set
		{
			RibbonControl ribbon = base.Ribbon;
			base.Ribbon = value;
			// RibbonChanged fires only when the assignment actually changed the ribbon, and it
			// passes the old and new ribbon.
			if (!(base.Ribbon == ribbon))
			{
				OnRibbonChanged(ribbon, base.Ribbon);
			}
		}
	}

	internal void RemoveItemsExcept(OpPopupMenu menu, params BarItem[] items)
	{
		// Without a ribbon there is no manager to remove items from, so nothing is changed.
		if (base.Ribbon == null)
		{
			return;
		}
		RibbonBarManager manager = base.Ribbon.Manager;
		// The links are copied to an array, so the loop does not enumerate ItemLinks while links
		// and items are disposed and removed.
		BarItemLink[] array = this.ItemLinks.OfType<BarItemLink>().ToArray();
		foreach (BarItemLink barItemLink in array)
		{
			if (items.Contains(barItemLink.Item))
			{
				continue;
			}
			// A nested OpPopupMenu dropdown, unless it is the menu to keep, is emptied recursively
			// with the same exceptions, detached from its ribbon and disposed; in both cases the
			// button then loses its dropdown.
			if (barItemLink.Item is OpRibbonButton opRibbonButton && opRibbonButton.DropDownControl != null)
			{
				if (opRibbonButton.DropDownControl is OpPopupMenu opPopupMenu && opPopupMenu != menu)
				{
					opPopupMenu.RemoveItemsExcept(menu, items);
					opPopupMenu.Ribbon = null;
					opPopupMenu.Dispose();
				}
				opRibbonButton.DropDownControl = null;
			}
			barItemLink.Item.Dispose();
			manager.Items.Remove(barItemLink.Item);
			barItemLink.Dispose();
		}
		// Kept links are cleared as well, so the menu ends up empty while the kept items stay in
		// the manager.
		this.ItemLinks.Clear();
	}

	public void ClearLinksAndItems()
	{
		// Items are removed from the manager only when a ribbon exists; links are cleared in every
		// case.
		if (base.Ribbon != null)
		{
			RibbonBarManager ribbonBarManager = base.Ribbon.Manager;
			BarItemLink[] array = this.ItemLinks.OfType<BarItemLink>().ToArray();
			foreach (BarItemLink barItemLink in array)
			{
				ClearPerLink(barItemLink, ribbonBarManager);
			}
		}
		ClearLinks();
	}

	private void ClearPerLink(BarItemLink barItemLink, RibbonBarManager ribbonBarManager)
	{
		BarItem item = barItemLink.Item;
		// An item is removed only when this link is its only link, so items shown elsewhere stay
		// registered. For example, an item linked both here and on a ribbon page has two links and
		// is left alone.
		if (item.Links.Count != 1 || !item.Links.Contains(barItemLink))
		{
			return;
		}
		// Container items recurse into their own links, and buttons with an OpPopupMenu dropdown
		// clear that menu, before the item itself is removed from the manager.
		if (item is BarCustomContainerItem barCustomContainerItem)
		{
			BarItemLink[] array = barCustomContainerItem.ItemLinks.OfType<BarItemLink>().ToArray();
			foreach (BarItemLink barItemLink2 in array)
			{
				ClearPerLink(barItemLink2, ribbonBarManager);
			}
		}
		else if (item is BarButtonItem barButtonItem && barButtonItem.DropDownControl is OpPopupMenu opPopupMenu)
		{
			opPopupMenu.ClearLinksAndItems();
		}
		ribbonBarManager.Items.Remove(item);
	}

	protected override void Dispose(bool disposing)
	{
		// Links and items are cleared only on explicit disposal, not during finalization.
		if (disposing)
		{
			ClearLinksAndItems();
		}
		base.Dispose(disposing);
	}

	public override void BeginInit()
	{
		base.BeginInit();
		parameters.BeginInit();
	}

	public override void EndInit()
	{
		base.EndInit();
		parameters.EndInit();
	}

	private void OnDefaultItemClick(object sender, ItemClickEventArgs e)
	{
		RaiseDefaultItemClick();
	}

	private void RaiseDefaultItemClick()
	{
		if (base.Events[DefaultItemClickEventKey] is EventHandler eventHandler)
		{
			eventHandler(this, EventArgs.Empty);
		}
	}

	private void RaiseParameterActionRequested(object parameter)
	{
		if (base.Events[ParameterActionRequestedEventKey] is EventHandler eventHandler)
		{
			eventHandler(this, new ValueEventArgs<object>(parameter));
		}
	}

	private void OnRibbonChanged(RibbonControl old, RibbonControl n)
	{
		if (base.Events[RibbonChangedEventKey] is EventHandler<RibbonChangedEventArgs> eventHandler)
		{
			eventHandler(this, new RibbonChangedEventArgs(old, n));
		}
	}

	private void ItemClickForParameters(object sender, ItemClickEventArgs e)
	{
		// The parameter is read when the item is clicked, so the latest stored value is passed.
		RaiseParameterActionRequested(parameters.GetValue(e.Item));
	}

	private bool ShouldSerializeParameter(BarItem item)
	{
		return parameters.ShouldSerializeValue(item);
	}

	private void ResetParameter(BarItem item)
	{
		parameters.ResetValue(item);
	}

	protected override void OnPopup()
	{
		base.OnPopup();
		if (lastInputFromKeyboard)
		{
			// After keyboard input, focus goes to the first visible link; BeginInvoke queues the
			// focus call on the form's message loop, so it runs after OnPopup returns.
			BarItemLink barItemLink = ((CustomLinksControl)base.SubControl).GetVisibleLinks().OfType<BarItemLink>().FirstOrDefault();
			if (barItemLink != null)
			{
				base.Manager.Form.BeginInvoke(new Action(barItemLink.Focus));
			}
		}
	}
}
