/*
 * Mirrors the visibility and read-only state of one main control onto a ribbon button, a menu item
 * and any registered SimpleButtons. RegisterMainControl subscribes to the main control's events.
 * The handlers then push values through the Visible and ReadOnly properties to every target.
 * Setting Active to false hides all targets and makes those properties ignore further changes
 * until Active is set back to true.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
namespace Priteno.Common.View.WinForms.Components
{
	public class OpKeepMenuItemsAfterButton
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private OpRibbonButton _popupMenuItemButton;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DXMenuItem _menuItem;

		/// <summary>
		/// Buttons follow only changes made after they are registered; RegisterButton does not give
		/// them the current state.
		/// </summary>
		private readonly List<SimpleButton> buttonList = new List<SimpleButton>();
		private bool _active = true;
		public OpRibbonButton PopupMenuItemButton { get => _popupMenuItemButton; set => _popupMenuItemButton = value; }
		public DXMenuItem MenuItem { get => _menuItem; set => _menuItem = value; }

		public OpKeepMenuItemsAfterButton(Control mainControl, OpRibbonButton popupMenuItemButton, DXMenuItem popupMenuItem)
		{
			PopupMenuItemButton = popupMenuItemButton;
			MenuItem = popupMenuItem;

			RegisterMainControl(mainControl);
		}

		public void RegisterMainControl(Control mainControl)
		{
			if (mainControl == null) return;

			// Every control gets this visibility hook, and the branches below add more depending
			// on its type. OpDropDownButton is tested before OpButton, so a control that is both
			// takes the first branch.
			mainControl.VisibleChanged += MainControl_VisibleChanged;

			if (mainControl is OpDropDownButton)
			{
				var button = mainControl as OpDropDownButton;

				button.ReadOnlyChanged += (sender, e) => ReadOnly = button.ReadOnly;
				button.VisibleChanged += MainControl_DropDownVisibleChanged;
			}
			else if (mainControl is OpButton)
			{
				var button = mainControl as OpButton;

				button.ReadOnlyChanged += MainControl_ButtonReadOnlyChanged;
				button.VisibleChanged += MainControl_ButtonVisibleChanged;
			}
			else
				mainControl.EnabledChanged += MainControl_EnabledChanged;
		}

		public void RegisterButton(SimpleButton button)
		{
			if (button == null) return;
			if (buttonList.Contains(button)) return;

			buttonList.Add(button);
		}

		public bool ReadOnly
		{
			get
			{
				// The popup button takes precedence when present; with neither target set,
				// ReadOnly reads false.
				if (PopupMenuItemButton == null)
				{
					return MenuItem != null && !MenuItem.Enabled;
				}
				else
					return !PopupMenuItemButton.Enabled;
			}

			set
			{
				// While inactive, changes from the main control are dropped, so the targets keep
				// the state they had before deactivation.
				if (!_active) return;

				// Enabled is the inverse, so ReadOnly true disables the popup button and the menu
				// item and locks each registered button.
				var innerValue = !value;

				if (PopupMenuItemButton != null) PopupMenuItemButton.Enabled = innerValue;
				if (MenuItem != null) MenuItem.Enabled = innerValue;
				if (buttonList != null)
				{
					foreach (var button in buttonList)
					{
						button.Lock(value);
					}
				}
			}
		}

		public bool Visible
		{
			get
			{
				// Reads only the menu item, so with just a popup button Visible reads false.
				return MenuItem != null && MenuItem.Visible;
			}

			set
			{
				if (_active) SetVisable(value);
			}
		}

		private void SetVisable(bool visible)
		{
			if (PopupMenuItemButton != null) PopupMenuItemButton.Visibility = visible ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
			if (MenuItem != null)
			{
				MenuItem.Visible = visible;
			}

			if (buttonList != null)
			{
				foreach (var button in buttonList)
				{
					button.Visible = visible;
				}
			}
		}

		public bool Active
		{
			get
			{
				return _active;
			}

			set
			{
				// Bypasses the _active check in Visible. Deactivation hides every target, and
				// reactivation shows them all whatever the main control's visibility.
				_active = value;
				SetVisable(value);
			}
		}

		private void MainControl_VisibleChanged(object sender, EventArgs e) => Visible = ((SimpleButton)sender).Visible;
		private void MainControl_DropDownVisibleChanged(object sender, EventArgs e) => Visible = ((OpDropDownButton)sender).Visible;
		private void MainControl_ButtonReadOnlyChanged(object sender, EventArgs e) => ReadOnly = ((OpButton)sender).ReadOnly;
		private void MainControl_ButtonVisibleChanged(object sender, EventArgs e) => Visible = ((OpButton)sender).Visible;
		/// <summary>
		/// Controls that are neither OpDropDownButton nor OpButton map Enabled to read-only, so
		/// Enabled false gives ReadOnly true.
		/// </summary>
		private void MainControl_EnabledChanged(object sender, EventArgs e) => ReadOnly = !((SimpleButton)sender).Enabled;
	}
}
