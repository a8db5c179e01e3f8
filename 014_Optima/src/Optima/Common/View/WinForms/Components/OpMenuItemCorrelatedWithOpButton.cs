/*
 * Ties a context-menu item to an OpButton or an OpRibbonButton, so one action runs from either
 * control and the menu item follows the button's visibility and read-only state. A third button
 * can also be given. When it is present, it drives visibility and read-only for the correlated
 * button and the menu item together. Bind attaches the action and the change handlers once, at
 * construction, and the Refresh methods copy the current state across.
 */
using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Components
{
	public class OpMenuItemCorrelatedWithOpButton
	{
		public OpRibbonButton CorrelatedRibbonButton { get; set; }
		public OpButton CorrelatedButton { get; set; }
		public OpButton SynchronizeReadOnlyButton { get; set; }
		public DXMenuItem MenuItem { get; set; }

		public OpMenuItemCorrelatedWithOpButton(DXMenuItem menuItem, OpButton correlatedButton, EventHandler actionToDo) : this(menuItem, correlatedButton, null, actionToDo)
		{
		}
		
		public OpMenuItemCorrelatedWithOpButton(DXMenuItem menuItem, OpButton correlatedButton, OpButton synchronizeReadOnlyButton ,EventHandler actionToDo)
		{
			MenuItem = menuItem;
			CorrelatedButton = correlatedButton;
			SynchronizeReadOnlyButton = synchronizeReadOnlyButton;
			Bind(actionToDo);
		}

		/// <summary>
		/// The OpRibbonButton overloads set CorrelatedRibbonButton and leave CorrelatedButton null,
		/// so only one of the two is ever set by a constructor.
		/// </summary>
		public OpMenuItemCorrelatedWithOpButton(DXMenuItem menuItem, OpRibbonButton correlatedButton, EventHandler actionToDo) : this(menuItem, correlatedButton, null, actionToDo)
		{
		}

		public OpMenuItemCorrelatedWithOpButton(DXMenuItem menuItem, OpRibbonButton correlatedButton, OpButton synchronizeReadOnlyButton, EventHandler actionToDo)
		{
			MenuItem = menuItem;
			CorrelatedRibbonButton = correlatedButton;
			SynchronizeReadOnlyButton = synchronizeReadOnlyButton;
			Bind(actionToDo);
		}

		/// <summary>
		/// State is copied before each handler is attached, so the menu item starts in step before
		/// any change event fires. The action is attached to the menu item even when it is null.
		/// </summary>
		private void Bind(EventHandler actionToDo)
		{
			if (SynchronizeReadOnlyButton != null)
			{
				Refresh();
				SynchronizeReadOnlyButton.VisibleChanged += (sender, e) => Refresh();
				RefreshReadOnly();
				SynchronizeReadOnlyButton.ReadOnlyChanged += (sender, e) => RefreshReadOnly();
			}
			MenuItem.Click += actionToDo;
			if (CorrelatedButton != null)
			{
				Refresh();
				CorrelatedButton.Click += actionToDo;
				CorrelatedButton.VisibleChanged += (sender, e) => RefreshVisible(CorrelatedButton);
				RefreshReadOnly();
				CorrelatedButton.ReadOnlyChanged += (sender, e) => RefreshReadOnlyForOpButton(CorrelatedButton);
			}
			if (CorrelatedRibbonButton != null)
			{
				Refresh();
				// ItemClick has its own argument type, so the action is called through a wrapper
				// with EventArgs.Empty. The null check is needed because this is a direct call,
				// not an event subscription.
				CorrelatedRibbonButton.ItemClick += (s, a) =>
				{
					if (actionToDo != null)
						actionToDo(s, EventArgs.Empty);
				};
				RefreshReadOnly();
				CorrelatedRibbonButton.ReadOnlyChanged += (sender, e) => RefreshReadOnlyForOpButton(CorrelatedRibbonButton);
			}
		}

		/// <summary>
		/// Priority goes OpButton first, then the ribbon button, then the sync button. With none of
		/// them set, the result is true.
		/// </summary>
		public bool Enabled
		{
			get
			{
				if (CorrelatedButton != null)
					return !CorrelatedButton.ReadOnly;

				if (CorrelatedRibbonButton != null)
					return CorrelatedRibbonButton.Enabled;

				return SynchronizeReadOnlyButton == null || !SynchronizeReadOnlyButton.ReadOnly;
			}
		}

		/// <summary>
		/// A ribbon button counts as visible only for BarItemVisibility.Always, so any other
		/// setting reads as hidden.
		/// </summary>
		public bool Visible
		{
			get
			{
				if (CorrelatedButton != null)
					return CorrelatedButton.Visible;

				if (CorrelatedRibbonButton != null)
					return CorrelatedRibbonButton.Visibility == BarItemVisibility.Always;

				return SynchronizeReadOnlyButton == null || SynchronizeReadOnlyButton.Visible;
			}		
		}

		/// <summary>
		/// With a sync button, its Visible and ReadOnly values are pushed to every linked control.
		/// Without one, only the menu item's visibility is taken from the correlated button. The
		/// ribbon button's visibility has no change handler, so the menu item takes it only when
		/// Refresh runs.
		/// </summary>
		private void Refresh()
		{
			if (SynchronizeReadOnlyButton != null)
			{
				if (CorrelatedButton != null)
				{
					CorrelatedButton.Visible = SynchronizeReadOnlyButton.Visible;
					CorrelatedButton.ReadOnly = SynchronizeReadOnlyButton.ReadOnly;
				}

				if (CorrelatedRibbonButton != null)
				{
					CorrelatedRibbonButton.Visibility = SynchronizeReadOnlyButton.Visible
						? BarItemVisibility.Always
						: BarItemVisibility.Never;
					CorrelatedRibbonButton.ReadOnly = SynchronizeReadOnlyButton.ReadOnly;
				}

				if (MenuItem != null)
				{
					MenuItem.Visible = SynchronizeReadOnlyButton.Visible;
					MenuItem.Enabled = !SynchronizeReadOnlyButton.ReadOnly;
				}
			}
			else if (CorrelatedButton != null)
			{
				MenuItem.Visible = CorrelatedButton.Visible;
			}
			else if (CorrelatedRibbonButton != null)
			{
				MenuItem.Visible = CorrelatedRibbonButton.Visibility == BarItemVisibility.Always;
			}
		}

		private void RefreshVisible(OpButton opButton)
		{
			if (opButton == null) return;

			MenuItem.Visible = opButton.Visible;
		}

		/// <summary>
		/// Matches Refresh, but copies only the read-only state. A read-only sync button disables
		/// the menu item.
		/// </summary>
		private void RefreshReadOnly()
		{
			if (SynchronizeReadOnlyButton != null)
			{
				if (CorrelatedButton != null)
					CorrelatedButton.ReadOnly = SynchronizeReadOnlyButton.ReadOnly;

				if (CorrelatedRibbonButton != null)
					CorrelatedRibbonButton.ReadOnly = SynchronizeReadOnlyButton.ReadOnly;

				if (MenuItem != null)
					MenuItem.Enabled = !SynchronizeReadOnlyButton.ReadOnly;
			}
			else if (CorrelatedButton != null)
			{
				MenuItem.Enabled = !CorrelatedButton.ReadOnly;
			}
			else if (CorrelatedRibbonButton != null)
			{
				MenuItem.Enabled = CorrelatedRibbonButton.Enabled;
			}
		}

		/// <summary>
		/// Takes IReadOnlySupport, so the same handler serves both OpButton and OpRibbonButton.
		/// </summary>
		private void RefreshReadOnlyForOpButton(IReadOnlySupport button)
		{
			if (button == null) return;
			
			MenuItem.Enabled = !button.ReadOnly;
		}
	}
}
