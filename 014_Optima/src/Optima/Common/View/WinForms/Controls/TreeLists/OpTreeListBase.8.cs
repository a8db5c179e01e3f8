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
using Optima.Common.ContextActions;
using Optima.Common.DataAccess.Reports;
using Optima.Common.DataAccess.Schemas.Enums;
using Optima.Common.DataAccess.Schemas.Properties;
using Optima.Common.DataAccess.Schemas.TreeLists;
using Optima.Common.Enums;
using Optima.Common.EventArgs;
using Optima.Common.File;
using Optima.Common.Helpers.Excel;
using Optima.Common.Helpers.Xml;
using Optima.Common.Resources;
using Optima.Common.SpecificStandard.Business.IntrastatDispatch.Excel;
using Optima.Common.Types;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Commons;
using Optima.Common.View.WinForms.Controls.DialogPages;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Interfaces;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists.RepositoryItems;
using Optima.Common.View.WinForms.Controls.TreeLists.ViewInfo;
using Optima.Common.View.WinForms.Controls.XtraGridControls.ControlEditors;
using Optima.Common.View.WinForms.Controls.XtraGridControls.GridControl;
using Optima.Common.View.WinForms.Controls.XtraGridControls.GridDataConverter;
using Optima.Common.View.WinForms.Dictionaries;
using Optima.Common.View.WinForms.Events;
using Optima.Common.View.WinForms.Form.Dialogs;
using Optima.Common.View.WinForms.Form.Dialogs.MultiDialog;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Helpers.CheckSpelling;
using Optima.Common.View.WinForms.Helpers.ExcelUtilities;
using Optima.Common.View.WinForms.Helpers.ExtensionMethods.TreeLists;
using Optima.Common.View.WinForms.Helpers.Printing;
using Optima.Common.View.WinForms.Infrastructure.Enums;
using Optima.Common.View.WinForms.Kernels.Common;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Column;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization.ColumnFilter;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization.Print;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.OpenXml;
using Optima.Common.View.WinForms.Settings.Splitter;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Settings.ViewSettingsNavigation;
using Optima.Common.View.WinForms.Settings.XmlData;
using Optima.Common.View.WinForms.Settings.XmlData.Actions;
using Optima.Common.View.WinForms.Settings.XmlData.Actions.OpTreeList;
using Optima.Common.View.WinForms.ViewInfo;
using Optima.DataAccess.Currencies;
using Optima.Logic.Logic.BankStatements;
using Optima.Logic.Logic.DataConverters.Helper;
using Optima.Logic.Logic.DataConverters.WorkerData;
using Optima.Logic.Services.Interfaces.DataConverters.Data;
using Optima.Logic.Enums;
using Optima.Logic.Services.Interfaces.Versions.Data;
using Optima.Logic.Services.Interfaces.VFPData;
using Optima.Logic.XmlData;
using Optima.Resources.Icons;
using Optima.Resources.Langs;
using Optima.Resources.Styles;
using System;
using System.Drawing.Design;
using System.Web;
using System.Windows.Forms;
using Validation = Optima.Common.View.WinForms.Form.Dialogs.MultiDialog.Validation;
using Optima.Common.View.WinForms.Settings.View.SplitButtons;
using Optima.Logic.Logic.Configuration;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization.Sums;
using Optima.Common.DataAccess.Schemas.Settings;
using Optima.Logic.Logic.Messages;
using Optima.Common.DataAccess;
using Optima.Logic.Logic.FinancialClosingRegister;
using DevExpress.XtraBars;
using static Optima.Common.View.WinForms.Helpers.Printing.PrintControlExtensionMethods;
using Optima.Logic.Logic.FolderCustomization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization.Export;
using Optima.Common.View.WinForms.Components;
using Optima.Common.DataAccess.DatabaseInitialize;
using Common.DataAccess.Enums;
using System.Linq.Expressions;
using Optima.Logic.Services.EFinancial;
using Optima.Logic.EFinancial.eDeclaration;
using Optima.Logic.EFinancial.eDeclaration.UPO;
using Optima.Logic.EFinancial.eDeclaration.XmlSchema;
using Optima.Common.View.WinForms.Components.Menus;
using ParentVisibility;
using Extensions2;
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
			/// <summary>
			/// Forwards to the owning tree list, passing the footer info held by this context, so
			/// the copy covers the summaries of the footer the menu was opened on.
			/// </summary>
			public void CopyRowSummaries(object sender, System.EventArgs args)
			{
				Host.owner.CopyRowSummariesToClipboard(FooterInfo);
			}
		}


	/// <summary>
	/// Handler behind the serial mail menu items. TreeList must be set before either click handler
	/// runs, because both call it directly.
	/// </summary>
	private class MailMenuHandler
	{
		/// <summary>
		/// Both flags are read on every click rather than when the menu is built, so changing them
		/// later affects the next click.
		/// </summary>
		public bool SendRepresentative;
		public bool SendToCurrentList;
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
			// Personalised variant. It must stay in step with SendNonPersonalizedMail, which
			// differs only in PersonalizedEmail.
			var args = new GridViews.MailSerialSendTypeEventArgs();
			args.SendRepresentative = SendRepresentative;
			args.PersonalizedEmail = true;
			args.SendToItemsFromCurrentList = SendToCurrentList;

			TreeList.SendSerialMail(args);
		}

		/// <summary>
		/// Click łączona z kontrolką SendSerialWithoutPersonalization
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SendNonPersonalizedMail(object sender, System.EventArgs e)
		{
			// Same arguments as Click_SendSerial except PersonalizedEmail is false.
			var args = new GridViews.MailSerialSendTypeEventArgs();
			args.SendRepresentative = SendRepresentative;
			args.PersonalizedEmail = false;
			args.SendToItemsFromCurrentList = SendToCurrentList;

			TreeList.SendSerialMail(args);
		}
	}
		#endregion
	}
}
