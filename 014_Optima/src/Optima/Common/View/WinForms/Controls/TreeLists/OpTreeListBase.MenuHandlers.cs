/*
 * Nested helper classes that act as click-handler targets for the tree list's context menu items.
 * FooterMenuContext holds the tree list and the row footer captured when the menu was opened, and
 * hands both to CopyRowSummariesToClipboard. MailMenuHandler holds two send flags and the tree
 * list. Its two handlers build MailSerialSendTypeEventArgs from those flags and pass them to
 * SendSerialMail. The handlers differ only in PersonalizedEmail. Every field must be assigned
 * before the menu item is clicked, because the handlers dereference Owner and TreeList without a
 * null check.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList;
using Optima.Common.Enums;
using Optima.Common.Resources;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.Drawing.Design;
using System.Web;
using System.Windows.Forms;
using Optima.Common.DataAccess;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Components;
using System.Linq.Expressions;
using ParentVisibility;
using MailSerialSending;
using Contracts2;

#pragma warning disable SDMSCA008
using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// TreeLista
	/// </summary>
	public abstract partial class OpTreeListBase : DevExpress.XtraTreeList.TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, IPrintable, IBasePrintable, IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl
	{
		#region Private class

		private sealed partial class FooterMenuContext
		{
			// The tree list whose row footer the menu was opened on, and that footer.
			public OpTreeListBase Owner;
			public RowFooterInfo FooterInfo;

			/// <summary>
			/// The signature matches EventHandler so the method can be attached to a menu item's
			/// click. It uses the FooterInfo stored at menu creation rather than finding the footer
			/// again at click time.
			/// </summary>
			public void CopyRowSummaries(object sender, System.EventArgs args)
			{
				Owner.CopyRowSummariesToClipboard(FooterInfo);
			}
		}


	/// <summary>
	/// One instance carries the options for a set of mail menu items. The flags are read on each
	/// click, so changing them after wiring changes what later clicks send.
	/// </summary>
	private class MailMenuHandler
	{
		/// <summary>
		/// Copied into SendRepresentative of the event args by both handlers.
		/// </summary>
		public bool SendRepresentative;
		/// <summary>
		/// Copied into SendToItemsFromCurrentList of the event args by both handlers.
		/// </summary>
		public bool SendToCurrentList;
		/// <summary>
		/// Receives the SendSerialMail call. If it is still null when a handler runs, a
		/// NullReferenceException is thrown.
		/// </summary>
		public OpTreeListBase TreeList;

		public MailMenuHandler()
		{ }

		/// <summary>
		/// Click łączona z kontrolką SendSerial
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Click_SendSerial(object sender, System.EventArgs e)
		{
			var args = new GridViews.MailSerialSendTypeEventArgs();
			args.SendRepresentative = SendRepresentative;
			// This is the only setting that differs from SendNonPersonalizedMail.
			args.PersonalizedEmail = true;
			args.SendToItemsFromCurrentList = SendToCurrentList;

			// The tree list does the actual sending; this handler only chooses the options.
			TreeList.SendSerialMail(args);
		}

		/// <summary>
		/// Click łączona z kontrolką SendSerialWithoutPersonalization
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SendNonPersonalizedMail(object sender, System.EventArgs e)
		{
			var args = new GridViews.MailSerialSendTypeEventArgs();
			args.SendRepresentative = SendRepresentative;
			// The mail is sent without personalization; the other flags are passed through as in
			// Click_SendSerial.
			args.PersonalizedEmail = false;
			args.SendToItemsFromCurrentList = SendToCurrentList;

			TreeList.SendSerialMail(args);
		}
	}
		#endregion
	}
}
