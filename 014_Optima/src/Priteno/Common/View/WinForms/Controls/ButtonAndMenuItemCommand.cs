/*
 * Binds one command action to a ribbon button, a popup menu item and any number of simple buttons,
 * so that clicking any of them calls Execute and their enabled and visible states follow each
 * other. The constructors hook the click handlers and mark the command active. RegisterMainControl
 * and RegisterButton subscribe to a control's read-only or enabled changes and to its visibility
 * changes, and these feed back into ReadOnly and Visible. Those setters push the state to every
 * registered item, but do nothing while the command is inactive.
 */
using System;
using System.Collections.Generic;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using System.ComponentModel;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
namespace Priteno.Common.View.WinForms.Controls
{
	public abstract class ButtonAndMenuItemCommand
	{
		public OpRibbonButton PopupMenuItemButton { get; set; }
		public DXMenuItem MenuItem { get; set; }
		/// <summary>
		/// Simple buttons whose lock state and visibility follow this command; the Register methods
		/// reject duplicates.
		/// </summary>
		private readonly List<SimpleButton> listButtons = new List<SimpleButton>();
		/// <summary>
		/// Becomes true only at the end of the main constructor; while false, the ReadOnly and
		/// Visible setters are ignored.
		/// </summary>
		private bool active = false;
		protected ButtonAndMenuItemCommand(Control mainControl, OpRibbonButton popupMenuItemButton, DXMenuItem popupMenuItem) : this(popupMenuItemButton, popupMenuItem, true)
		{
			RegisterMainControl(mainControl);
		}

		protected ButtonAndMenuItemCommand(OpRibbonButton popupMenuItemButton, DXMenuItem popupMenuItem) : this(popupMenuItemButton, popupMenuItem, true)
		{
		}

		/// <summary>
		/// No ribbon button is kept, so the ReadOnly getter falls back to the menu item.
		/// </summary>
		protected ButtonAndMenuItemCommand(SimpleButton button, DXMenuItem popupMenuItem) : this(null, popupMenuItem, true)
		{
			RegisterButton(button, true);
		}
		/// <summary>
		/// Passing false for addDelegateToButtonClick stores the ribbon button without wiring its
		/// ItemClick to Execute.
		/// </summary>
		protected ButtonAndMenuItemCommand(OpRibbonButton popupMenuItemButton, DXMenuItem popupMenuItem, bool addDelegateToButtonClick)
		{
			PopupMenuItemButton = popupMenuItemButton;
			if (addDelegateToButtonClick && PopupMenuItemButton != null)
			{
				PopupMenuItemButton.ItemClick += (sender, e) => Execute(sender);
			}
			MenuItem = popupMenuItem;
			if (MenuItem != null)
			{
				MenuItem.Click += (sender, e) => Execute(sender);
			}
			active = true;
		}

		/// <summary>
		/// An OpButton drives ReadOnly through its ReadOnlyChanged event, and any other control
		/// drives it through Enabled, inverted. A null control is ignored.
		/// </summary>
		public void RegisterMainControl(Control mainControl)
		{
			if (mainControl == null) return;
			var opB = mainControl as OpButton;
			if (opB != null)
				opB.ReadOnlyChanged += (sender, e) => ReadOnly = ((OpButton)sender).ReadOnly;
			else mainControl.EnabledChanged += (sender, e) => ReadOnly = !((Control)sender).Enabled;
			mainControl.VisibleChanged += (sender, e) => Visible = ((Control)sender).Visible;
		}

		/// <summary>
		/// An already registered button returns before its click handler is added, so Execute is
		/// never wired twice for the same button.
		/// </summary>
		public void RegisterButton(SimpleButton button, bool addClickEventHandler)
		{
			if (button == null) return;
			if (listButtons.Contains(button)) return;
			if (addClickEventHandler)
			{
				button.Click += (sender, e) => Execute(sender);
			}
			RegisterButton(button);
		}
		
		public void RegisterButton(SimpleButton button)
		{
			if (button == null) return;
			if (listButtons.Contains(button)) return;	
			var opB = button as OpButton;
			if (opB != null)
			{
				opB.ReadOnlyChanged += (sender, e) => ReadOnly = ((OpButton)sender).ReadOnly;
			}
			else
			{
				button.EnabledChanged += (sender, e) => ReadOnly = !((SimpleButton)sender).Enabled;
			}
			button.VisibleChanged += (sender, e) => Visible = ((SimpleButton)sender).Visible;
			listButtons.Add(button);
		}

		/// <summary>
		/// Only stores the button for locking and visibility; the state events come from mainButton
		/// rather than from the button, and no click handler is added.
		/// </summary>
		public void RegisterButton(Control mainButton, SimpleButton button)
		{
			if (button == null) return;
			if (listButtons.Contains(button)) return;
			listButtons.Add(button);
			RegisterMainControl(mainButton);
		}
		public bool ReadOnly
		{
			get
			{
				// The ribbon button takes precedence; with neither a ribbon button nor a menu
				// item, the command reads as not read-only.
				if (PopupMenuItemButton != null)
				{
					return !PopupMenuItemButton.Enabled;
				}
				return MenuItem != null && !MenuItem.Enabled;
			}
			set
			{
				if (!active) return;
				var en = !value;
				if (PopupMenuItemButton != null) if (PopupMenuItemButton.Enabled != en) PopupMenuItemButton.Enabled = en;
				if (MenuItem != null) if (MenuItem.Enabled != en) MenuItem.Enabled = en;
				foreach (var simpleButton in listButtons)
				{
					// Simple buttons take the read-only value through Lock instead of Enabled.
					simpleButton.Lock(value);
				}
			}
		}

		public bool Visible
		{
			get
			{
				// Reads only the menu item, so without one the command reports itself hidden even
				// when its buttons are shown.
				return MenuItem != null && MenuItem.Visible;
			}
			set
			{
				if (active) ChangeVisible(value);
			}
		}

		private void ChangeVisible(bool on)
		{
			if (PopupMenuItemButton != null) PopupMenuItemButton.Visibility = on ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
			if (MenuItem != null) MenuItem.Visible = on;
			foreach (var simpleButton in listButtons)
			{
				if (simpleButton.Visible != on)
				{
					simpleButton.Visible = on;
				}
			}
		}

		public bool Active
		{
			get
			{
				return active;
			}
			// Unlike the other setters, this one acts even when switching off, so deactivating
			// hides every item before further state changes are ignored.
			set
			{
				active = value;
				ChangeVisible(value);
			}
		}

		protected abstract void Execute(object sender);
	}
}
