/*
 * Lets a designer link each OpNavBarGroup to a RibbonPage through an extender property named
 * MappedRibbonPage. Every get, set, reset, serialization check and init call is passed on to one
 * shared extender strategy, and so is disposal. Its Controls dictionary is keyed by the
 * RibbonPage, so the mapper can also look a group up from a page and return the whole map.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Components
{
	[ToolboxItem(false)]
	[ProvideProperty("MappedRibbonPage", typeof(Component))]
	public class NavBarGroupRibbonPageMapper : Component, IExtenderProvider, ISupportInitialize
	{
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<Component, RibbonPage>
			_mappedRibbonPageExtender;

		/// <summary>
		/// The provided property is declared for Component, but only OpNavBarGroup instances get it
		/// in the designer.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			return extendee is OpNavBarGroup;
		}

		public RibbonPage GetMappedRibbonPage(Component component)
		{
			return _mappedRibbonPageExtender.GetValue(component);
		}

		/// <summary>
		/// Reverse lookup: the strategy's Controls map goes from page to component, so the page is
		/// the key; null goes in as null comes out.
		/// </summary>
		public NavBarGroup GetMappedNavBarGroup(RibbonPage page)
		{
			if (page == null)
				return null;

			// An unmapped page gives null, and so does a page mapped to a component that is not a
			// NavBarGroup, because of the "as" cast.
			return _mappedRibbonPageExtender.Controls.ContainsKey(page)
				? _mappedRibbonPageExtender.Controls[page] as NavBarGroup
				: null;
		}

		public void SetMappedRibbonPage(Component component, RibbonPage value)
		{
			_mappedRibbonPageExtender.SetValue(component, value);
		}

		/// <summary>
		/// Returns the strategy's own dictionary, so changes made by a caller reach the mapper's
		/// state.
		/// </summary>
		public IDictionary<RibbonPage, Component> GetMappings()
		{
			return _mappedRibbonPageExtender.Controls;
		}

		/// <summary>
		/// Found by name through the designer's ShouldSerialize/Reset convention for the
		/// MappedRibbonPage property, which is why these stay private.
		/// </summary>
		private bool ShouldSerializeMappedRibbonPage(Component component)
		{
			return _mappedRibbonPageExtender.ShouldSerializeValue(component);
		}

		private void ResetMappedRibbonPage(Component component)
		{
			_mappedRibbonPageExtender.ResetValue(component);
		}

		/// <summary>
		/// Initialization brackets are passed on so the strategy sees the designer's batch of
		/// property sets as one unit.
		/// </summary>
		public void BeginInit()
		{
			_mappedRibbonPageExtender.BeginInit();
		}

		public void EndInit()
		{
			_mappedRibbonPageExtender.EndInit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_mappedRibbonPageExtender.Dispose();
			}

			base.Dispose(disposing);
		}

		public NavBarGroupRibbonPageMapper()
		{
			// The strategy is built here, so every other member can use it without a null check.
			_mappedRibbonPageExtender =
				new ExtenderProviderSerializationDecisionMakingStrategy<Component, RibbonPage>(null, true);
		}
	}
}
