/*
 * Lets the user copy an editor's error text to the clipboard. It subscribes to a repository item's
 * mouse-down, key-down and disposed events. A right click shows a custom popup, and the copy-error
 * key combination copies the text. For text edits, a Copy Error item is also inserted into the
 * built-in context menu. The popup and its item are created lazily and reused; nothing is attached
 * in design mode, and disposal, also triggered by the item's Disposed event, unhooks the handlers
 * and drops the references.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls
{
	public class ErrorTextHelper : IDisposable
	{
		/// <summary>
		/// True for the general constructor, where a right click anywhere shows the custom menu;
		/// false for text edits, where only a click on the error icon does.
		/// </summary>
		private readonly bool alwaysUseCustomMenu;
		private RepositoryItem edit;
		private RepositoryItemTextEdit editText;
		private DXPopupMenu popup;
		private DXMenuItem copyError;

		private ErrorTextHelper(RepositoryItem edit, bool alwaysUseCustomMenu)
		{
			this.alwaysUseCustomMenu = alwaysUseCustomMenu;
			if (DesignModeCheck.DesignMode == false)
			{
				this.edit = edit;
				Attach();
			}
		}

		public ErrorTextHelper(RepositoryItem edit) : this(edit, true)
		{
		}

		/// <summary>
		/// Attach runs inside the chained constructor before editText is set, so the BeforeShowMenu
		/// subscription is made here instead.
		/// </summary>
		public ErrorTextHelper(RepositoryItemTextEdit edit) : this((RepositoryItem)edit, false)
		{
			if (DesignModeCheck.DesignMode == false)
			{
				this.editText = edit;
				if (editText != null)
				{
					editText.BeforeShowMenu += Popup_BeforeShowMenu;
				}
			}
		}

		/// <summary>
		/// Handles KeyDown: when IsCopyError accepts the key data and there is error text, it
		/// copies the text and marks the key handled.
		/// </summary>
		void mouseClick_Handle(object sender, KeyEventArgs e)
		{

			if (CanCopy && e.KeyData.IsCopyError())
			{
				e.Handled = CopyErrorToClipboard();
			}
		}

		/// <summary>
		/// Returns true even when there is no error text and nothing is copied.
		/// </summary>
		private bool CopyErrorToClipboard()
		{
			if (CanCopy)
			{
				Clipboard.SetText(ErrorText);
			}
			return true;
		}

		/// <summary>
		/// Empty once the helper has been disposed or while the item has no owner editor.
		/// </summary>
		private string ErrorText => 
			edit != null && edit.OwnerEdit != null ? edit.OwnerEdit.ErrorText : string.Empty;

		void copyError_Click(object sender, EventArgs e)
		{
			CopyErrorToClipboard();
		}

		private void Popup_Opening(object sender, EventArgs e)
		{
			AddCopyErrorItem((DXPopupMenu)sender);
		}

		private void Popup_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
		{
			AddCopyErrorItem(e.Menu);
		}

		/// <summary>
		/// A non-empty menu gets Copy Error at index 3, after the first three standard items, and
		/// the shortcuts are then reassigned around it; an empty menu just has it appended. The
		/// enabled state is refreshed each time the menu is shown.
		/// </summary>
		private void AddCopyErrorItem(DXPopupMenu menu)
		{
			if (!((DXSubMenuItem)menu).Items.Cast<DXMenuItem>().Contains(CopyError))
			{
				if (((DXSubMenuItem)menu).Items.Count > 0)
				{
					((DXSubMenuItem)menu).Items.Insert(3, CopyError);
					OrderMenuItems(((DXSubMenuItem)menu).Items);
				}
				else
				{
					((DXSubMenuItem)menu).Items.Add(CopyError);
				}
			}
			CopyError.Enabled = CanCopy;
		}

		/// <summary>
		/// Expects at least seven items with Copy Error at index 3, which keeps its own shortcut:
		/// items 0, 1 and 2 get Ctrl+Z, Ctrl+X and Ctrl+C, and items 4, 5 and 6 get Ctrl+V,
		/// Ctrl+Del and Ctrl+A.
		/// </summary>
		private void OrderMenuItems(DXMenuItemCollection items)
		{
			items[0].Shortcut = Shortcut.CtrlZ;
			items[1].Shortcut = Shortcut.CtrlX;
			items[2].Shortcut = Shortcut.CtrlC;
			items[4].Shortcut = Shortcut.CtrlV;
			items[5].Shortcut = Shortcut.CtrlDel;
			items[6].Shortcut = Shortcut.CtrlA;
		}

		private bool CanCopy => !string.IsNullOrEmpty(ErrorText);

		/// <summary>
		/// Built on first use and reused; its opening callback runs AddCopyErrorItem every time it
		/// opens.
		/// </summary>
		private DXPopupMenu Popup
		{
			get
			{
				if (popup == null)
				{
					popup = new DXPopupMenu(Popup_Opening, null);
				}
				return popup;
			}
		}

		/// <summary>
		/// A single shared item, so the Contains check in AddCopyErrorItem keeps it from being
		/// added twice to the same menu.
		/// </summary>
		private DXMenuItem CopyError
		{
			get
			{
				if (copyError == null)
				{
					var item = new DXMenuItem(Priteno.Common.View.WinForms.ViewResources.OpEditFormResources.CopyErrorText, copyError_Click, Optima.Common.View.WinForms.Properties.Resources.CopyError16)
					{
						Shortcut = Shortcut.CtrlShiftC
					};
					copyError = item;
				}
				return copyError;
			}
		}

		/// <summary>
		/// Needs a right button and a live owner editor; the menu opens at the click point through
		/// the editor's menu manager.
		/// </summary>
		void mouseClick(object sender, MouseEventArgs e)
		{
			if (e != null && e.Button == MouseButtons.Right && edit?.OwnerEdit != null && (alwaysUseCustomMenu || PointInErrorIcon(e.Location)))
			{
				DevExpress.Utils.Menu.MenuManagerHelper.ShowMenu(Popup, edit.LookAndFeel, edit.OwnerEdit.MenuManager, edit.OwnerEdit, e.Location);
			}
		}

		/// <summary>
		/// Empty bounds mean no error icon is shown, so no point counts as inside it.
		/// </summary>
		private bool PointInErrorIcon(System.Drawing.Point point)
		{
			var viewInfo = (DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo)edit.OwnerEdit.GetViewInfo();
			var bounds = viewInfo.ErrorIconBounds;
			return bounds != System.Drawing.Rectangle.Empty && viewInfo.ErrorIconBounds.Contains(point);
		}

		private void Attach()
		{
			if (edit != null)
			{
				edit.MouseDown += mouseClick;
				edit.KeyDown += mouseClick_Handle;
				edit.Disposed += Dispose;
			}
			if (editText != null)
			{
				editText.BeforeShowMenu += Popup_BeforeShowMenu;
			}
		}

		private void Detach()
		{
			if (edit != null)
			{
				edit.MouseDown -= mouseClick;
				edit.KeyDown -= mouseClick_Handle;
				edit.Disposed -= Dispose;
			}
			if (editText != null)
			{
				editText.BeforeShowMenu -= Popup_BeforeShowMenu;
			}
		}

		/// <summary>
		/// Detaching first keeps the handlers from being subscribed twice.
		/// </summary>
		public void Retatch()
		{
			Detach();
			Attach();
		}

		/// <summary>
		/// Matches the EventHandler signature so it can be hooked to the item's Disposed event.
		/// </summary>
		public void Dispose(object sedner, EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Afterwards both references are null, so a later Attach or Retatch subscribes nothing.
		/// </summary>
		public void Dispose()
		{
			if (DesignModeCheck.DesignMode == false)
			{
				Detach();
				editText = null;
				edit = null;
			}
		}
	}
}
