/*
 * Builds and runs an export menu that saves the rows or current view of a grid-like component to a
 * file or copies them to the clipboard. Setting ExportableComponent builds the menu once, and
 * setting Ribbon hands its items to the ribbon's bar manager and finds the hosting form. That form
 * supplies export names and the object data written to the operation register. Each click checks
 * permission, picks a local, remote or iBard24 target, runs the export through the wait mechanism,
 * records the operation and may offer to open the file. On a terminal client or CIV session the
 * file is written to a temporary local path and then sent to the remote client over RDP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Optima.Common.DataAccess.Common;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Common;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using Priteno.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.IBard24;
using log4net;
using DevExpress.XtraBars;
using RDPFileLib;

using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRibbonSubItem = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem;
using IBard24FileLookup = Optima.Common.View.WinForms.IBard24.IBard24FileLookup;
using IBard24WinFormsSupport = Optima.Common.View.WinForms.IBard24.IBard24WinFormsSupport;
using IExportableComponent = Optima.Common.View.WinForms.Components.IExportableComponent;
using IExtendedExportableComponent = Optima.Common.View.WinForms.Components.IExtendedExportableComponent;
using ListExportType = Optima.Common.View.WinForms.Components.ListExportType;
using ListViewExportInfo = Optima.Common.View.WinForms.Components.ListViewExportInfo;
using OpPopupMenu = Optima.Common.View.WinForms.Components.OpPopupMenu;
using OpRibbon = Optima.Common.View.WinForms.Controls.OpRibbon;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
using OpRibbonForm = Optima.Common.View.WinForms.OpRibbonForm;
using ViewExportType = Optima.Common.View.WinForms.Components.ViewExportType;
using PritenoContext = Optima.Common.Logic.OptimaContext;
using PritenoMessage = Optima.Common.Logic.Messages.OptimaMessage;
using PritenoMessageId = Optima.Common.OptimaMessageId;
namespace Priteno.Common.View.WinForms.Components
{
	/// <summary>
	/// Składnik zapewniający eksport listy do pliku.
	/// </summary>
	public class OpListViewExport : System.ComponentModel.Component
	{
		#region Fields

		/// <summary>
		/// Form found from the ribbon in SetItemManagers; until a ribbon is set outside design mode
		/// it stays null and every export method returns before doing anything.
		/// </summary>
		private OpRibbonForm _ribbonForm;
		private OpRibbon _ribbon;
		private OpRibbonButton _exportButton;
		/// <summary>
		/// Every bar item this component creates, kept so they can be given to the ribbon's
		/// manager, removed from it and shown or hidden by SelectedOnly; an empty list also marks
		/// the menu as not yet built.
		/// </summary>
		private readonly List<BarItem> _barItems;
		private readonly AuthorizationManager _authorization;
		private IExportableComponent _exportableComponent;
		/// <summary>
		/// Created lazily by the RdpFile property and used only for terminal-client and CIV
		/// transfers.
		/// </summary>
		private RDPFile _rdpFile;
		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(OpListViewExport));
		/// <summary>
		/// Operation register; stays null in design mode or when the context has no data layer, and
		/// every use goes through ?. so registering is then skipped.
		/// </summary>
		private readonly IRejestratorOperacji _rejestrator;
		private System.ComponentModel.IContainer components;
		private OpPopupMenu _exportPopupMenu;
		private SaveFileDialog _exportFileDialog;

		#endregion  // Fields

		#region Constructors

		/// <summary>
		/// Konstruktor bez parametrów.
		/// </summary>
		public OpListViewExport()
			: this(null)
		{
		}

		/// <summary>
		/// Konstruktor z kontenerem.
		/// </summary>
		/// <param name="container"></param>
		public OpListViewExport(System.ComponentModel.IContainer container)
		{
			_ribbonForm = null;
			_ribbon = null;
			_exportButton = null;
			_barItems = new List<BarItem>();
			// Goes through the property setter, but with null it does not build the menu; the
			// popup menu it would need exists only after InitializeComponent below.
			ExportableComponent = null;
			_rdpFile = null;
			_rejestrator = null;
			components = null;

			if (container != null)
			{
				// Lets a designer-owned container dispose this component together with the form.
				container.Add(this);
			}

			InitializeComponent();
			_authorization = new AuthorizationManager(PritenoContext.Instance);

			// The register is looked up only at run time, so the designer does not touch the
			// application context's data layer.
			if (DesignModeCheck.DesignMode == false)
			{
				if (PritenoContext.Instance.Data != null)
					_rejestrator = PritenoContext.Instance.Data.SqlUtils;
			}
		}

		#endregion  // Constructors

		#region ListDoExportu

		/// <summary>
		/// Chooses the caption of a leaf export button: view exports are named by file format, data
		/// and clipboard exports by a resource text that depends on SelectedOnly. Any other export
		/// type throws.
		/// </summary>
		private static string GetCaptionForExportInfo(ListViewExportInfo info)
		{
			switch (info.ExportType)
			{
				case ListExportType.View:
					return GetViewExportCaption(info.ViewExportType);
				case ListExportType.Data:
					return info.SelectedOnly ? OpListViewExportResources.ExportSelectedOnlyData : OpListViewExportResources.ExportData;
				case ListExportType.Clipboard:
					return info.SelectedOnly ? OpListViewExportResources.ExportSelectedOnlyToClipboard : OpListViewExportResources.ExportToClipboard;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Returns the format name shown on a view export button; ViewExportType.Undefined is not
		/// handled and throws, so it is never passed here for leaf buttons.
		/// </summary>
		private static string GetViewExportCaption(ViewExportType type)
		{
			StringBuilder caption = new StringBuilder();

			switch (type)
			{
				case ViewExportType.Xlsx:
					caption.Append("MS Excel (xlsx)");
					break;
				case ViewExportType.Xls:
					caption.Append("MS Excel (xls)");
					break;
				case ViewExportType.Pdf:
					caption.Append("PDF");
					break;
				case ViewExportType.Rtf:
					caption.Append("RTF");
					break;
				case ViewExportType.Html:
					caption.Append("HTML");
					break;
				default:
					throw new ArgumentOutOfRangeException("type");
			}

			return caption.ToString();
		}

		/// <summary>
		/// Builds the whole popup: two submenus of five view formats each (all rows and selected
		/// only), then two data buttons and two clipboard buttons, each pair starting a new group.
		/// The submenu holders carry a ListViewExportInfo tag with ViewExportType.Undefined so
		/// EnsureItemsVisibility can tell them from leaf buttons.
		/// </summary>
		private void AddMenuItems()
		{
			var exportCurrentView = new OpRibbonSubItem
			{
				Caption = OpListViewExportResources.ExportCurrentView,
				Tag = new ListViewExportInfo(false, ListExportType.View, ViewExportType.Undefined)
			};

			// Menu 1 (eksport aktualnego widoku)
			AddSubItem(exportCurrentView, new ListViewExportInfo(false, ListExportType.View, ViewExportType.Xlsx), eksportJakoXlsx_Click, eksportJakoXlsxIBard24_Click);
			AddSubItem(exportCurrentView, new ListViewExportInfo(false, ListExportType.View, ViewExportType.Xls),  eksportJakoXls_Click,  eksportJakoXlsIBard24_Click);
			AddSubItem(exportCurrentView, new ListViewExportInfo(false, ListExportType.View, ViewExportType.Pdf),  eksportJakoPdf_Click,  eksportJakoPdfIBard24_Click);
			AddSubItem(exportCurrentView, new ListViewExportInfo(false, ListExportType.View, ViewExportType.Rtf),  eksportJakoRtf_Click,  eksportJakoRtfIBard24_Click);
			AddSubItem(exportCurrentView, new ListViewExportInfo(false, ListExportType.View, ViewExportType.Html), eksportJakoHtml_Click, eksportJakoHtmlIBard24_Click);

			// The submenu holder is tracked as well so its visibility and manager are handled with
			// the rest.
			_barItems.Add(exportCurrentView);

			// Menu 2 (eksport zaznaczonych na obecnym widoku)
			var exportSelectedOnlyCurrentView = new OpRibbonSubItem()
			{
				Caption = OpListViewExportResources.ExportSelectedOnlyCurrentView,
				Tag     = new ListViewExportInfo(true, ListExportType.View, ViewExportType.Undefined)
			};

			AddSubItem(exportSelectedOnlyCurrentView, new ListViewExportInfo(true, ListExportType.View, ViewExportType.Xlsx), eksportZaznaczonychJakoXlsx_Click, eksportZaznaczonychJakoXlsxIBard24_Click);
			AddSubItem(exportSelectedOnlyCurrentView, new ListViewExportInfo(true, ListExportType.View, ViewExportType.Xls),  eksportZaznaczonychJakoXls_Click,  eksportZaznaczonychJakoXlsIBard24_Click);
			AddSubItem(exportSelectedOnlyCurrentView, new ListViewExportInfo(true, ListExportType.View, ViewExportType.Pdf),  eksportZaznaczonychJakoPdf_Click,  eksportZaznaczonychJakoPdfIBard24_Click);
			AddSubItem(exportSelectedOnlyCurrentView, new ListViewExportInfo(true, ListExportType.View, ViewExportType.Rtf),  eksportZaznaczonychJakoRtf_Click,  eksportZaznaczonychJakoRtfIBard24_Click);
			AddSubItem(exportSelectedOnlyCurrentView, new ListViewExportInfo(true, ListExportType.View, ViewExportType.Html), eksportZaznaczonychJakoHtml_Click, eksportZaznaczonychJakoHtmlIBard24_Click);

			_barItems.Add(exportSelectedOnlyCurrentView);

			// Menu 3 (eksport danych)
			var exportDataMenu = CreateExportButton(new ListViewExportInfo(false, ListExportType.Data, ViewExportType.Undefined), eksportDanych_Click, eksportDanychIBard24_Click);
			var exportSelectedData = CreateExportButton(new ListViewExportInfo(true, ListExportType.Data, ViewExportType.Undefined), eksportZaznaczonychDanych_Click, eksportZaznaczonychDanychIBard24_Click);

			// Menu 4 (kopiuj do schowka)
			var exportViewMenu = CreateExportButton(new ListViewExportInfo(false, ListExportType.Clipboard, ViewExportType.Undefined), eksportDoSchowka_Click, null);
			var exportSelectedView = CreateExportButton(new ListViewExportInfo(true, ListExportType.Clipboard, ViewExportType.Undefined), eksportZaznaczonychDoSchowka_Click, null);

			// Tworzenie menu eksportu.
			_exportPopupMenu.AddItem(exportCurrentView);
			_exportPopupMenu.AddItem(exportSelectedOnlyCurrentView);
			_exportPopupMenu.AddItem(exportDataMenu).BeginGroup = true;
			_exportPopupMenu.AddItem(exportSelectedData);
			_exportPopupMenu.AddItem(exportViewMenu).BeginGroup = true;
			_exportPopupMenu.AddItem(exportSelectedView);
			// Assigns the new items to the ribbon's manager right away if Ribbon was set before
			// ExportableComponent; otherwise the Ribbon setter does it later.
			SetItemManagers();
		}

		/// <summary>
		/// Makes one export button tagged with its ListViewExportInfo. When the component allows
		/// iBard24 and a second handler is given, the button becomes a drop-down with a checked "to
		/// disk" default item and a "to iBard24" item; otherwise it just runs the disk handler. For
		/// example, 14 leaf buttons plus 2 submenu holders give 16 tracked items without iBard24,
		/// and 16 + 2 × 12 = 40 with it, since the two clipboard buttons get no drop-down.
		/// </summary>
		private OpRibbonButton CreateExportButton(ListViewExportInfo info, ItemClickEventHandler exportToDiskAction, ItemClickEventHandler exportToPriteno24Action)
		{
			if (exportToDiskAction == null)
			{
				throw new ArgumentNullException("exportToDiskAction");
			}

			string caption = GetCaptionForExportInfo(info);
			OpRibbonButton button = new OpRibbonButton
			{
				Caption = caption,
				Tag = info
			};

			// ExportableComponent is read here, so this relies on the setter having assigned a
			// non-null value before calling AddMenuItems.
			if (ExportableComponent.AllowExportToIBard24 && exportToPriteno24Action != null)
			{
				var exportToDiskButton    = new OpRibbonButton
				{
					Caption    = OpListViewExportResources.ExportToDisk,
					ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check
				};
				exportToDiskButton.SetForcedDown(true);
				exportToDiskButton.ItemClick += exportToDiskAction;
				_barItems.Add(exportToDiskButton);

				var exportToPriteno24Button = new OpRibbonButton{ Caption = OpListViewExportResources.ExportToIBard24 };
				exportToPriteno24Button.ItemClick += exportToPriteno24Action;
				_barItems.Add(exportToPriteno24Button);

				OpPopupMenu popupMenu = new OpPopupMenu();
				popupMenu.AddItem(exportToDiskButton);
				popupMenu.AddItem(exportToPriteno24Button);
				popupMenu.DefaultItem = exportToDiskButton;

				button.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
				button.DropDownControl = popupMenu;
				// Clicking the button itself then runs the default item, so a plain click still
				// exports to disk.
				button.InvokeDefaultMenuItemOnClick = true;
			}
			else
			{
				button.ItemClick += exportToDiskAction;
			}

			_barItems.Add(button);
			return button;
		}

		/// <summary>
		/// Wraps CreateExportButton and places the new button inside the given submenu.
		/// </summary>
		private void AddSubItem(BarLinksHolder exportCurrentView, ListViewExportInfo sciezkaDostepuLubEksport, ItemClickEventHandler eksportToDisk, ItemClickEventHandler exportToPriteno24)
		{
			OpRibbonButton caption0 = CreateExportButton(sciezkaDostepuLubEksport, eksportToDisk, exportToPriteno24);
			exportCurrentView.AddItem(caption0);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Komponent zapewniający możliwość eksportowania.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IExportableComponent ExportableComponent
		{
			get { return _exportableComponent; }
			set
			{
				// The menu is built only on the first non-null assignment; later assignments keep
				// the existing items, so their layout follows the AllowExportToIBard24 value of
				// the first component.
				_exportableComponent = value;

				if (value != null && _barItems.Count == 0)
				{
					AddMenuItems();
				}
			}
		}

		/// <summary>
		/// Przycisk na modułowej wstążce służący do wyboru eksportu.
		/// </summary>
		[DefaultValue(null)]
		public OpRibbonButton ExportButton
		{
			get { return _exportButton; }
			set
			{
				// Moves the drop-down and the direct click handler from the old button to the new
				// one, so a plain click on the ribbon button exports the current view as xlsx.
				// Nothing is wired in design mode.
				if (value != _exportButton)
				{
					if (_exportButton != null && DesignModeCheck.DesignMode == false)
					{
						_exportButton.DropDownControl = null;
						_exportButton.ItemClick -= eksportJakoXlsx_Click;
					}

					_exportButton = value;

					if (_exportButton != null && DesignModeCheck.DesignMode == false)
					{
						_exportButton.DropDownControl = _exportPopupMenu;
						_exportButton.ItemClick += eksportJakoXlsx_Click;
					}
				}
			}
		}

		/// <summary>
		/// Ribbon modułowy
		/// </summary>
		[DefaultValue(null)]
		public OpRibbon Ribbon
		{
			get { return _ribbon; }
			set
			{
				if (value != _ribbon)
				{
					// Order matters: items are removed from the old ribbon's manager while _ribbon
					// still points to it, and only then reassigned to the new ribbon's manager.
					RemoveItemsFromManager();
					_ribbon = value;
					_exportPopupMenu.Ribbon = value;
					SetItemManagers();
				}
			}
		}

		private RDPFile RdpFile => _rdpFile ?? (_rdpFile = new RDPFile());

		private bool CzyToOperatorCKLientTerminalowy()
		{
			// Any non-zero value of this setting counts as working through a terminal client.
			return PritenoContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;
		}
		#endregion

		#region Obsługa menu

		/// <summary>
		/// Metoda eksportu widoku do xlsx
		/// </summary>
		private void eksportJakoXlsx_Click(object sender, ItemClickEventArgs e)
		{
			// Each handler below only maps its menu entry to a format plus the selectedOnly and
			// toIBard24 flags of ExportViewToDisk, ExportListToDisk or ExportListToClipboard.
			ExportViewToDisk(ViewExportType.Xlsx);
		}

		/// <summary>
		/// Metoda eksportu widoku do xlsx w iBard24
		/// </summary>
		private void eksportJakoXlsxIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xlsx, false, true);
		}

		/// <summary>
		/// Metoda eksportu zaznaczonych jako xlsx
		/// </summary>
		private void eksportZaznaczonychJakoXlsx_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xlsx, true);
		}

		private void eksportZaznaczonychJakoXlsxIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xlsx, true, true);
		}

		private void eksportJakoXls_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xls);
		}

		private void eksportJakoXlsIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xls, false, true);
		}

		private void eksportZaznaczonychJakoXls_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xls, true);
		}

		private void eksportZaznaczonychJakoXlsIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Xls, true, true);
		}

		private void eksportJakoPdf_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Pdf);
		}

		private void eksportJakoPdfIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Pdf, false, true);
		}

		private void eksportZaznaczonychJakoPdf_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Pdf, true);
		}

		private void eksportZaznaczonychJakoPdfIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Pdf, true, true);
		}

		private void eksportJakoRtf_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Rtf);
		}

		private void eksportJakoRtfIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Rtf, false, true);
		}

		private void eksportZaznaczonychJakoRtf_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Rtf, true);
		}

		private void eksportZaznaczonychJakoRtfIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Rtf, true, true);
		}

		private void eksportJakoHtml_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Html);
		}

		private void eksportJakoHtmlIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Html, false, true);
		}

		private void eksportZaznaczonychJakoHtml_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Html, true);
		}

		private void eksportZaznaczonychJakoHtmlIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportViewToDisk(ViewExportType.Html, true, true);
		}

		private void eksportDanych_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToDisk(false);
		}

		private void eksportDanychIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToDisk(false, true);
		}

		private void eksportZaznaczonychDanych_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToDisk(true);
		}

		private void eksportZaznaczonychDanychIBard24_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToDisk(true, true);
		}

		private void eksportDoSchowka_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToClipboard(false);
		}

		private void eksportZaznaczonychDoSchowka_Click(object sender, ItemClickEventArgs e)
		{
			ExportListToClipboard(true);
		}

		#endregion  // Obsługa menu

		#region Eksport
		/// <summary>
		/// Metoda eksportu danych do xls.
		/// </summary>
		private void ExportListToDisk(bool selectedOnly, bool toIBard24 = false)
		{
			// Runs before any check or dialog, so every data export goes through the
			// ExportNarzedzie permission first.
			_authorization.CheckPermission(ProcedureId.ExportNarzedzie);

			if (_ribbonForm == null || ExportableComponent == null)
				return;

			// wybór pliku
			string filePath = GetFilePath(ViewExportType.Xls, toIBard24, out string destinationFilePath);

			// For iBard24 an empty target means the user left the iBard24 picker, while filePath
			// is still a new temporary name, so this test must come before the filePath test.
			if (toIBard24 && string.IsNullOrEmpty(destinationFilePath))
				return;

			if (string.IsNullOrEmpty(filePath))
				return;

			// BeforeExport is raised only once a path is known; a cancelled dialog raises nothing.
			RaiseOnBeforeExport();
			// The export itself is handed to the log manager's wait routine with the progress
			// text; registering and the open prompt follow in code order.
			PritenoContext.Instance.LogManager.StartOpenWait(
				OpListViewExportResources.ExportProgress,
				() => ExportToXls(filePath, destinationFilePath, selectedOnly, toIBard24),
				LogAdviseThreading.AsynchronousInvoke 
				);

			// Zapis rejestratora
			OptimaOperationType operationType = GetOperationType(ListExportType.Data);
			string operationMessage = GetExportMessage(filePath, destinationFilePath);
			// The register gets the final target: the remote or iBard24 path when there is one,
			// otherwise the local file path.
			_rejestrator?.RejestrOperacjiDodaj(_ribbonForm.LogEventsAsCommon, operationType, operationMessage,
				_ribbonForm.OptimaObjectType, _ribbonForm.OptimaObjectId, _ribbonForm.OptimaObjectName, false);
			RunFileAfterExport(filePath, destinationFilePath, toIBard24);
		}

		/// <summary>
		/// Does the actual data export: removes any existing file at the path, lets an extended
		/// component prepare, writes the xls under the form's XlsExportName, then hands the file
		/// on. An exception from the export skips OnAfterExport and the hand-off.
		/// </summary>
		private void ExportToXls(string filePath, string destinationFilePath, bool selectedOnly, bool toIBard24)
		{
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}

			FileHelper.TryFileWrite(filePath);

			// Only components that implement IExtendedExportableComponent get the before/after
			// calls; others are exported without them.
			IExtendedExportableComponent extendedExportable = ExportableComponent as IExtendedExportableComponent;

			if (extendedExportable != null)
			{
				extendedExportable.OnBeforeExport();
			}

			_log.InfoFormat("Eksport danych {0}", _ribbonForm.XlsExportName);
			ExportableComponent.ExportDataToXls(filePath, _ribbonForm.XlsExportName, selectedOnly);

			if (extendedExportable != null)
			{
				extendedExportable.OnAfterExport();
			}

			PrzekazPlikPoEksporcie(filePath, destinationFilePath, toIBard24);
		}

		/// <summary>
		/// Przekazuje wyeksportowany plik do iBard24 albo do klienta terminalowego.
		/// </summary>
		private void PrzekazPlikPoEksporcie(string filePath, string destinationFilePath, bool toIBard24)
		{
			if (toIBard24)
			{
				PokarzPlikPoEksporcieWBardzie(filePath, destinationFilePath);
			}
			else if (PritenoContext.Instance.LoginData.CIV || CzyToOperatorCKLientTerminalowy())
			{
				UstawieniaTransferuPlikowPrzezRDP(filePath, destinationFilePath);
			}
		}

		void PokarzPlikPoEksporcieWBardzie(string filePath, string destinationFilePath)
		{
			new IBard24WinFormsSupport(_ribbonForm, PritenoContext.Instance).SaveFile(filePath, destinationFilePath, true);
		}

		/// <summary>
		/// Sends the temporary local file to the remote client's chosen path; the local copy is
		/// deleted in finally, so it is removed even when the transfer throws.
		/// </summary>
		void UstawieniaTransferuPlikowPrzezRDP(string filePath, string destinationFilePath)
		{
			try
			{
				RdpFile.SaveFileToRemoteClient(destinationFilePath, filePath);
			}
			finally
			{
				File.Delete(filePath);
			}
		}

		/// <summary>
		/// Clipboard variant: no file dialog and no open prompt, and the register entry has an
		/// empty message.
		/// </summary>
		private void ExportListToClipboard(bool selectedOnly = false)
		{
			_authorization.CheckPermission(ProcedureId.ExportNarzedzie);

			if (_ribbonForm != null && ExportableComponent != null)
			{
				RaiseOnBeforeExport();
				PritenoContext.Instance.LogManager.StartOpenWait(
					OpListViewExportResources.ExportProgress,
					() => ExportToClipboard(selectedOnly),
					LogAdviseThreading.AsynchronousInvoke
					);

				// Zapis rejestratora
				OptimaOperationType operationType = GetOperationType(ListExportType.Clipboard);
				_rejestrator?.RejestrOperacjiDodaj(_ribbonForm.LogEventsAsCommon, operationType, string.Empty,
					_ribbonForm.OptimaObjectType, _ribbonForm.OptimaObjectId, _ribbonForm.OptimaObjectName, false);
			}
		}

		/// <summary>
		/// Same before/after bracket as the file exports, but the component copies its rows to the
		/// clipboard under the form's ClipboardExportTitle.
		/// </summary>
		private void ExportToClipboard(bool selectedOnly)
		{
			IExtendedExportableComponent extendedExportable = ExportableComponent as IExtendedExportableComponent;

			if (extendedExportable != null)
			{
				extendedExportable.OnBeforeExport();
			}

			_log.InfoFormat("Eksport do schowka {0}", _ribbonForm.ClipboardExportTitle);
			ExportableComponent.ExportToClipboard(_ribbonForm.ClipboardExportTitle, selectedOnly);

			if (extendedExportable != null)
			{
				extendedExportable.OnAfterExport();
			}
		}

		/// <summary>
		/// Eksport aktualnego widoku gridControl do pliku.
		/// </summary>
		/// <param name="exportType">Rodzaj eksportu danych.</param>
		/// <param name="selectedOnly"><b>True</b> jeśli eksport tylko zaznaczonych komórek.</param>
		/// <param name="toIBard24"><b>True</b> jeśli plik ma trafić do iBard24.</param>
		private void ExportViewToDisk(ViewExportType exportType, bool selectedOnly = false, bool toIBard24 = false)
		{
			// Same order as ExportListToDisk: permission, target selection, BeforeExport, export
			// through the wait routine, register entry, open prompt.
			_authorization.CheckPermission(ProcedureId.ExportNarzedzie);

			if (_ribbonForm != null && ExportableComponent != null)
			{
				string filePath = GetFilePath(exportType, toIBard24, out string destinationFilePath);

				if (toIBard24 && string.IsNullOrEmpty(destinationFilePath))
					return;

				if (string.IsNullOrEmpty(filePath))
					return;

				RaiseOnBeforeExport();
				PritenoContext.Instance.LogManager.StartOpenWait(
					OpListViewExportResources.ExportProgress,
					() => ExportViewToDisk(exportType, filePath, destinationFilePath, selectedOnly, toIBard24),
					LogAdviseThreading.AsynchronousInvoke
					);

				// Zapis rejestratora
				OptimaOperationType operationType = GetOperationType(exportType);
				string operationMessage = GetExportMessage(filePath, destinationFilePath);
				_rejestrator?.RejestrOperacjiDodaj(_ribbonForm.LogEventsAsCommon, operationType, operationMessage,
					_ribbonForm.OptimaObjectType, _ribbonForm.OptimaObjectId, _ribbonForm.OptimaObjectName, false);
				RunFileAfterExport(filePath, destinationFilePath, toIBard24);
			}
		}

		/// <summary>
		/// Writes the current view in the given format using XlsExportName as the name inside the
		/// export, wrapped in the extended component's before/after calls, then hands the file to
		/// iBard24 or RDP as needed.
		/// </summary>
		private void ExportViewToDisk(ViewExportType exportType, string filePath, string destinationFilePath, bool selectedOnly, bool toIBard24)
		{
			FileHelper.TryFileWrite(filePath);
			IExtendedExportableComponent extendedExportable = ExportableComponent as IExtendedExportableComponent;

			if (extendedExportable != null)
			{
				extendedExportable.OnBeforeExport();
			}

			string fileName = _ribbonForm.XlsExportName;
			_log.InfoFormat("Eksport widoku {0} typu {1}", fileName, exportType);
			ExportableComponent.ExportView(filePath, fileName, exportType, selectedOnly);

			if (extendedExportable != null)
			{
				extendedExportable.OnAfterExport();
			}

			PrzekazPlikPoEksporcie(filePath, destinationFilePath, toIBard24);
		}

		/// <summary>
		/// Wybiera ścieżkę pliku eksportu.
		/// </summary>
		/// <returns>Pusty string, gdy nie wybrano pliku, wpp. pełna ścieżka pliku do zapisu.</returns>
		private string GetFilePath(ViewExportType exportType, bool toIBard24, out string destinationFilePath)
		{
			destinationFilePath = string.Empty;

			if (toIBard24)
			{		
				// The suggested name is the form's export name with the format's extension, e.g.
				// XlsExportName "Kontrahenci" and Pdf give "Kontrahenci.pdf".
				destinationFilePath = new IBard24FileLookup().GetSelectedPath(
					_ribbonForm,
					_ribbonForm.XlsExportName + "." + GetExportFileExtension(exportType),
					FilePickerMode.SaveFile);

				return FileHelper.UniqueTmpFileName(GetExportFileExtension(exportType), false);
			}
			else
			{
				// Run before the RDP branch too, because that branch reuses the filter just set on
				// the local dialog.
				SetExportFileDialogParams(exportType);

				if (PritenoContext.Instance.LoginData.CIV || CzyToOperatorCKLientTerminalowy())
				{
					string chosenFileName = string.Empty;
					DialogResult result = RdpFile.ShowSaveFileDialog(ref chosenFileName, _exportFileDialog.Filter);

					if (result == DialogResult.OK)
					{
						destinationFilePath = chosenFileName;
						// Only the chosen remote name is kept; the data is first written locally
						// to a temporary file.
						return GetTemporaryFilePath(exportType);
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return _exportFileDialog.ShowDialog() == DialogResult.OK ? _exportFileDialog.FileName : string.Empty;
				}
			}
		}

		private static string GetTemporaryFilePath(ViewExportType exportType)
		{
			// Path.GetTempFileName creates an empty .tmp file and returns its name, so the result
			// ends in a double extension such as "tmp1A2B.tmp.xlsx".
			return Path.GetTempFileName() + "." + GetExportFileExtension(exportType);
		}

		[Localizable(false)]
		private static string GetExportFileExtension(ViewExportType exportType)
		{
			switch (exportType)
			{
				case ViewExportType.Xlsx:
					return "xlsx";
				case ViewExportType.Xls:
					return "xls";
				case ViewExportType.Pdf:
					return "pdf";
				case ViewExportType.Rtf:
					return "rtf";
				case ViewExportType.Html:
					// HTML exports use the three-letter "htm" extension, both for the dialog
					// default and for temporary and suggested names.
					return "htm";
				default:
					throw new ArgumentOutOfRangeException("exportType");
			}
		}

		private static OptimaOperationType GetOperationType(ViewExportType exportType)
		{
			switch (exportType)
			{
				// Both Excel formats are registered as the same operation type.
				case ViewExportType.Xlsx:
				case ViewExportType.Xls:
					return OptimaOperationType.EksportExcel;
				case ViewExportType.Pdf:
					return OptimaOperationType.EksportPdf;
				case ViewExportType.Rtf:
					return OptimaOperationType.EksportRtf;
				case ViewExportType.Html:
					return OptimaOperationType.EksportHtml;
				default:
					throw new ArgumentOutOfRangeException("exportType");
			}
		}

		/// <summary>
		/// Only Data and Clipboard are mapped; ListExportType.View throws, as view exports use the
		/// ViewExportType overload.
		/// </summary>
		private static OptimaOperationType GetOperationType(ListExportType exportType)
		{
			switch (exportType)
			{
				case ListExportType.Data:
					return OptimaOperationType.EksportExcel;
				case ListExportType.Clipboard:
					return OptimaOperationType.EksportDoSchowka;
				default:
					throw new ArgumentOutOfRangeException("exportType", exportType, null);
			}
		}

		private static string GetExportMessage(string filePath, string destinationFilePath)
		{
			// A remote or iBard24 target wins over the local path, because for those the local
			// file is only a temporary copy.
			string operationMessage = string.IsNullOrEmpty(destinationFilePath) ? filePath : destinationFilePath;
			return "Eksport do pliku " + operationMessage;
		}

		/// <summary>
		/// Parametry okienka eksportu.
		/// </summary>
		/// <param name="exportType">Rodzaj eksportu danych.</param>
		private void SetExportFileDialogParams(ViewExportType exportType)
		{
			_exportFileDialog.DefaultExt = GetExportFileExtension(exportType);
			switch (exportType)
			{
				case ViewExportType.Xlsx:
					_exportFileDialog.Filter = OpListViewExportResources.XlsxFileFilter;
					break;
				case ViewExportType.Xls:
					_exportFileDialog.Filter = OpListViewExportResources.XlsFileFilter;
					break;
				case ViewExportType.Pdf:
					_exportFileDialog.Filter = OpListViewExportResources.PdfFileFilter;
					break;
				case ViewExportType.Rtf:
					_exportFileDialog.Filter = OpListViewExportResources.RtfFileFilter;
					break;
				case ViewExportType.Html:
					_exportFileDialog.Filter = OpListViewExportResources.HtmlFileFilter;
					break;
				default:
					throw new ArgumentOutOfRangeException("exportType");
			}

			// Keeps the name the user picked last time but switches its extension, e.g.
			// "raport.xlsx" becomes "raport.pdf" for a PDF export.
			if (!string.IsNullOrEmpty(_exportFileDialog.FileName))
			{
				_exportFileDialog.FileName = Path.ChangeExtension(_exportFileDialog.FileName, _exportFileDialog.DefaultExt);
			}
		}

		private void _exportPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs each time the popup opens, so visibility follows the current component's
			// SupportsSelectedOnlyExport; with no component the selected-only items are hidden.
			EnsureItemsVisibility(ExportableComponent != null && ExportableComponent.SupportsSelectedOnlyExport);
		}

		/// <summary>
		/// Touches only items tagged SelectedOnly; all other items keep their visibility. A
		/// selected-only item tagged as a view export with ViewExportType.Undefined is set to Never
		/// whatever the flag, and the rest follow the flag.
		/// </summary>
		private void EnsureItemsVisibility(bool visible)
		{
			BarItemVisibility visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
			foreach (var item in _barItems)
			{
				// ListViewExportInfo is a value type, so the tag is read as a nullable; items
				// without such a tag yield no value and are skipped.
				var tag = item.Tag as ListViewExportInfo?;
				if (tag.HasValue && tag.Value.SelectedOnly)
				{
					if (tag.Value.ExportType == ListExportType.View && tag.Value.ViewExportType == ViewExportType.Undefined)
					{
						item.Visibility = BarItemVisibility.Never;
					}
					else
					{
						item.Visibility = visibility;
					}
				}
			}
		}
		#endregion

		#region BeforeExport
		private void RaiseOnBeforeExport()
		{
			if (BeforeExport != null)
			{
				BeforeExport(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Zdarzenie wywoływane przed wykonaniem jakiejkolwiek akcji eksportu.
		/// </summary>
		public event EventHandler BeforeExport;

		#endregion

		#region AfterExport
		/// <summary>
		/// Pyta o otwarcie wyeksportowanego pliku i w razie potrzeby go otwiera.
		/// </summary>
		/// <param name="filePath"></param>
		private void RunFileAfterExport(string filePath, string destinationFilePath, bool toIBard24)
		{
			if (!toIBard24)
			{
				PritenoMessage info = PritenoContext.Instance.MessageManager.GetMessage(PritenoMessageId.MessageOtworzycPlikZeEksportem);

				if (PritenoContext.Instance.MessageShower.ShowMessage(info) == ViewResult.Yes)
				{
					if (PritenoContext.CIV || CzyToOperatorCKLientTerminalowy())
					{
						RdpFile.ExecuteFile(destinationFilePath);
					}
					else
					{
						Process.Start(filePath);
					}
				}
			}
		}
		#endregion

		#region Aplikacja

		/// <summary>
		/// Finds the hosting OpRibbonForm through the ribbon and gives every tracked item to the
		/// ribbon's bar manager; does nothing in design mode or without a ribbon.
		/// </summary>
		private void SetItemManagers()
		{
			if (this.Ribbon != null && DesignModeCheck.DesignMode == false)
			{
				_ribbonForm = this.Ribbon.FindForm() as OpRibbonForm;
				foreach (var item in _barItems)
				{
					item.Manager = _ribbon.Manager;
				}
			}
		}

		/// <summary>
		/// Removes tracked items from the current ribbon manager's item collection; the Ribbon
		/// setter calls it before switching ribbons.
		/// </summary>
		private void RemoveItemsFromManager()
		{
			if (this.Ribbon != null && DesignModeCheck.DesignMode == false)
			{
				foreach (var item in _barItems)
				{
					this.Ribbon.Manager.Items.Remove(item);
				}
			}
		}

		#endregion // Aplikacja

		#region Component

		protected override void Dispose(bool disposing)
		{
			// Disposes only what was added to the components container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the shared save dialog and the export popup, sets xls as the initial default
		/// extension and hooks the popup's BeforePopup to refresh item visibility.
		/// </summary>
		private void InitializeComponent()
		{
			_exportFileDialog = new SaveFileDialog();
			_exportPopupMenu = new OpPopupMenu();
			((ISupportInitialize)_exportPopupMenu).BeginInit();
			_exportFileDialog.DefaultExt = "xls";
			_exportPopupMenu.Name = "uxExportPopupMenu";
			_exportPopupMenu.BeforePopup += new CancelEventHandler(_exportPopupMenu_BeforePopup);
			((ISupportInitialize)_exportPopupMenu).EndInit();
		}

		#endregion // Component
	}
}
