/*
 * Gives each BarItem a designer flag, DisableOnNoDataSelected, and lets a list view enable or
 * disable the flagged items on one RibbonPage in a single call. The flag lives in a shared
 * extender strategy. That strategy gets a predicate built from the default page group and default
 * item category, and the flag's get, set, reset, serialization and init calls all go through it.
 * Lock walks every group of Page and changes Enabled only on items whose flag is true, so
 * unflagged items keep their state.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components
{
	[ToolboxItem(false)]
	[ProvideProperty("DisableOnNoDataSelected", typeof(BarItem))]
	public class OpBarItemDisabler : Component, ISupportInitialize, IExtenderProvider
	{
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<BarItem, bool>
			_disableOnNoDataSelectedExtender;

		private RibbonPageGroup _defaultPageGroup;
		private RibbonPage _page;
		private BarManagerCategory _defaultItemCategory;

		public OpBarItemDisabler()
			: this(null)
		{
		}

		/// <summary>
		/// When a container is given, the component is added to it, so it is disposed with the
		/// form's other components.
		/// </summary>
		public OpBarItemDisabler(IContainer container)
		{
			_defaultPageGroup = null;
			_page = null;
			if (container != null)
			{
				container.Add(this);
			}

			// The predicate is handed over as a method group, so it reads DefaultPageGroup and
			// DefaultItemCategory as they are at each call, not as they were at construction.
			_disableOnNoDataSelectedExtender =
				new ExtenderProviderSerializationDecisionMakingStrategy<BarItem, bool>(ShouldExtendControlledItems);
		}

		[Description("Domyślna grupa narzędzi")]
		[DefaultValue(null)]
		[Category("Behavior")]
		public RibbonPageGroup DefaultPageGroup
		{
			get { return _defaultPageGroup; }
			set
			{
				_defaultPageGroup = value;
			}
		}

		/// <summary>
		/// Hidden from designer serialization and not browsable, so it is never saved with the form
		/// and must be set in code.
		/// </summary>
		[DefaultValue(null)]
		[Category("Behavior")]
		[Description("Domyślna kategoria narzędzi")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BarManagerCategory DefaultItemCategory
		{
			get { return _defaultItemCategory; }
			set
			{
				_defaultItemCategory = value;
			}
		}

		[DefaultValue(null)]
		[Category("Behavior")]
		[Description("Strona narzędzi")]
		public RibbonPage Page
		{
			get { return _page; }
			set
			{
				_page = value;
			}
		}

		[Category("Behavior")]
		[Description("Czy blokować przycisk na liście, gdy nie ma tam zaznaczonego elementu danych")]
		public bool GetDisableOnNoDataSelected(BarItem item)
		{
			return _disableOnNoDataSelectedExtender.GetValue(item);
		}

		public void SetDisableOnNoDataSelected(BarItem item, bool value)
		{
			_disableOnNoDataSelectedExtender.SetValue(item, value);
		}

		private bool ShouldSerializeDisableOnNoDataSelected(BarItem item)
		{
			return _disableOnNoDataSelectedExtender.ShouldSerializeValue(item);
		}

		private void ResetDisableOnNoDataSelected(BarItem item)
		{
			_disableOnNoDataSelectedExtender.ResetValue(item);
		}

		/// <summary>
		/// True only when both defaults are set, the item is outside the default category, and no
		/// link in the default page group points to the item. For example, if DefaultItemCategory
		/// is null, the result is false for every item.
		/// </summary>
		private bool ShouldExtendControlledItems(BarItem item)
		{
			return DefaultPageGroup != null && DefaultItemCategory != null && item.Category != DefaultItemCategory && !DefaultPageGroup.ItemLinks.OfType<BarItemLink>().Any(l => l.Item == item);
		}

		/// <summary>
		/// With a null Page this does nothing. Otherwise lock=true disables every flagged item on
		/// the page and lock=false enables them again.
		/// </summary>
		public void Lock(bool shouldLock)
		{
			if (Page != null)
			{
				Page.Groups.ForEach(g => LockInGroup(shouldLock, g));
			}
		}

		private void LockInGroup(bool shouldLock, RibbonPageGroup group)
		{
			// Each link is checked through its Item, so an item linked in several groups is set
			// once per link, always to the same value.
			group.ItemLinks.ForEach(l =>
			{
				if (GetDisableOnNoDataSelected(l.Item))
				{
					l.Item.Enabled = !shouldLock;
				}
			});
		}

		#region Implementation of ISupportInitialize

		public void BeginInit()
		{
			_disableOnNoDataSelectedExtender.BeginInit();
		}

		public void EndInit()
		{
			_disableOnNoDataSelectedExtender.EndInit();
		}

		#endregion

		#region Implementation of IExtenderProvider

		public bool CanExtend(object extendee)
		{
			return extendee is BarItem;
		}

		#endregion
	}
}
