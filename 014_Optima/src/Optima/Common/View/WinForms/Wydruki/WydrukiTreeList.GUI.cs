/*
 * Drives the interactive side of the printout configuration tree: opening a node on double-click,
 * ordering nodes, styling cells and building the context menu. CreateMenuItems creates the menu
 * items and attaches a click handler to each. Most handlers read the focused node's "tag" value
 * and turn it into an argument for a dialog, the presenter or a SQL command. Some then reload the
 * whole tree or refresh one branch. The presenter is cast to Presenter<IKonfiguracjaWydrukowView>
 * wherever the login data or the data context is needed. PersonalizacjaListaUstawienDomyslnosciOp
 * is read on every cell style request, so swapping the dictionary changes which printouts are
 * drawn bold.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Wydruki;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Svg;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Wydruki
{
	/*Właściwość PersonalizacjaListaUstawienDomyslnosciOp, która umożliwia mechanizmom personalizacji dostarczenie aktualnej listy w formacie <ProcID;KonID, WdrID>. Na podstawie tej listy ustalane jest, który wydruk w danej procedurze i kontekście jest wyróżniony jako domyślny.*/
public partial class WydrukiTreeList {

	/// <summary>
	/// Opens the edit window only for a real double-click on a cell whose node is a printout or a
	/// set connection; double-clicks on headers, empty space or procedure and context nodes do
	/// nothing.
	/// </summary>
	private void OnTreeListDoubleClick(object sender, MouseEventArgs e)
	{
		// The mouse coordinates are mapped to tree elements, so the node is taken from where the
		// click landed rather than from the previous focus.
		TreeListHitInfo hitInfo = treeList.CalcHitInfo(new Point(e.X, e.Y));
		if (e.Clicks == 2 && hitInfo.HitInfoType == HitInfoType.Cell)
		{
			// The clicked node is focused before OtworzOknoEdycji runs, so the focused node and
			// the clicked node are the same.
			treeList.SetFocusedNode(hitInfo.Node);
			TypWezlaWydruk typ = PobierzTypWezla(hitInfo.Node);
			if (typ == TypWezlaWydruk.Wydruk || typ == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
			{
				OtworzOknoEdycji(sender, e);
			}
		}
	}

	/// <summary>
	/// Sort rule for sibling nodes, applied in order: node type (by enum value), then the rule for
	/// that type. For nodes of the same type that are neither procedures nor contexts, non-standard
	/// ones come before standard ones, and ties are broken by Lp. For example, a standard printout
	/// compared with a user printout gives 1, so in ascending order it lands after it.
	/// </summary>
	private void OnCompareNodeValues(object sender, CompareNodeValuesEventArgs e)
	{
		if (e.Node1.Equals(e.Node2))
		{
			// Identical nodes must compare as 0; every later branch can return a non-zero result
			// even for equal keys.
			e.Result = 0;
			return;
		}

		TypWezlaWydruk typ1 = PobierzTypWezla(e.Node1);
		TypWezlaWydruk typ2 = PobierzTypWezla(e.Node2);
		// Procedures are compared by their display name with string.CompareTo, which is
		// culture-aware.
		if (typ1 != typ2)
			e.Result = typ1.CompareTo(typ2);
		else if (typ1 == TypWezlaWydruk.Procedura)
			e.Result = GetNodeName(e.Node1).CompareTo(GetNodeName(e.Node2));
		else if (typ1 == TypWezlaWydruk.Kontekst)
			e.Result = PobierzKontIdWezla(e.Node1) > PobierzKontIdWezla(e.Node2) ? 1 : -1;
		else if (PobierzStandardowaWezla(e.Node1) != PobierzStandardowaWezla(e.Node2))
			e.Result = PobierzStandardowaWezla(e.Node1) ? 1 : -1;
		else
			e.Result = GetNodeLp(e.Node1).CompareTo(GetNodeLp(e.Node2));
	}

	/// <summary>
	/// Colours nodes in three independent passes. Standard nodes that belong to a set (zesid &gt;
	/// 0) turn green, but only in supervisor mode. Set and connection nodes become dark blue
	/// italic. Printout connections then become bold when they are the default. Each new Font ORs
	/// in the previous style, so the effects add up instead of replacing each other.
	/// </summary>
	private void OnGetCustomNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
	{
		// "zesid" is unboxed as int only when the node is standard, because && stops on a false
		// first operand.
		if (PobierzStandardowaWezla(e.Node) && (int)e.Node.GetValue("zesid") > 0)
		{
			if (presenter.SupervisorMode) e.Appearance.ForeColor = Color.FromArgb(0, 150, 0);
		}
		else if (e.Node.GetValue("tag") is PodlaczenieZestawuWydrukow ||
			e.Node.GetValue("tag") is ZestawWydrukow ||
			e.Node.GetValue("tag") is PodlaczenieWydruku)
		{
			e.Appearance.ForeColor = Color.FromArgb(0, 0, 150);
			e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic | e.Appearance.Font.Style);
		}

		// The default check runs after the colour branches, so a connection can be both blue
		// italic and bold.
		var podlaczenie = e.Node.GetValue("tag") as PodlaczenieWydrukuNaDrzewie;
		if (podlaczenie != null)
		{
			bool domyslny = podlaczenie.Domyslny;
			// With no personalization dictionary, the connection's own Domyslny flag decides.
			if (PersonalizacjaListaUstawienDomyslnosciOp != null)
			{
				// The key is "ProcId;KonId". For ProcId 12 and KonId 3 it is "12;3". If that key
				// is present, its value overrides Domyslny: the node is bold only when the value
				// equals this printout's ID. A personal choice can therefore remove the bold from
				// the shared default.
				string klucz = podlaczenie.ProcId.ToString() + ";" + podlaczenie.KonId.ToString();
				if (PersonalizacjaListaUstawienDomyslnosciOp.ContainsKey(klucz))
					domyslny = PersonalizacjaListaUstawienDomyslnosciOp[klucz] == podlaczenie.Wydruk.ID;
			}
			if (domyslny)
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | e.Appearance.Font.Style);
			// DomyslnyOpe0 adds underline on top of bold, independently of the personal default.
			if (podlaczenie.DomyslnyOpe0)
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | FontStyle.Underline | e.Appearance.Font.Style);
		}
	}

/// <summary>
/// Get and set go straight to the columnIndexes field. The caller's dictionary is stored as is, and
/// null turns personalization off in OnGetCustomNodeCellStyle.
/// </summary>
public Dictionary<string,int> PersonalizacjaListaUstawienDomyslnosciOp {get { return columnIndexes; } set { columnIndexes = value; }}

		/// <summary>
		/// Creates every context-menu item with a caption from Wydruki_Resources and attaches its
		/// click handler. Items with BeginGroup = true start a new separated group. Some entries
		/// depend on the presenter state at this moment: admin rights, list mode and printoutKind.
		/// </summary>
		private void CreateMenuItems()
		{
			menuMoveDown = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Edytuj_warunek_podłączenia);
			
			menuEdit = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Podłącz);
			menuDelete = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odłącz);
			menuCopy = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ustaw_jako_domyślny_dla_mnie_);
			menuMoveUp = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Przestaw_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego);
			menuLayoutGroup = new DevExpress.Utils.Menu.DXSubMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Wykonuj_automatycznie);
			menuLayoutLoad = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Przy_uruchamianiu_okna);
			menuLayoutLoad.Click += OnAutoRunOnOpenClick;
			menuLayoutGroup.Items.Add(menuLayoutLoad);
			menuLayoutDelete = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Przed_zapisem_zmian);
			menuLayoutDelete.Click += OnAutoRunBeforeSaveClick;
			menuLayoutGroup.Items.Add(menuLayoutDelete);
			menuLayoutRename = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Po_zapisaniu_zmian);
			menuLayoutRename.Click += OnAutoRunAfterSaveClick;
			menuLayoutGroup.Items.Add(menuLayoutRename);
			menuCollapseAll = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Eksportuj_zestaw_wydruków_do_pliku_XML);
			menuRefresh = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Importuj_zestawy_z_pliku_XML);
			menuPrint = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Eksportuj_wydruki_do_pliku_XML);
			menuExport = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Importuj_wydruki_z_pliku_XML);
			menuPreview = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Eksport_mapy_węzła);
			menuSetDefault = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.EksportImport_definicji_wydruków);
			menuViewGroup = new DevExpress.Utils.Menu.DXSubMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ustaw_kopie_elektroniczne_dla_wydruków);

			menuViewList = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.w_bazie);
			menuViewGroup.Items.Add(menuViewList);
			menuViewTree = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.w_IBARD);
			menuViewGroup.Items.Add(menuViewTree);
			menuViewDetails = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odznacz_kopie_elektroniczne_dla_wydruków);
			menuLayoutReset = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ustaw_podpis_cyfrowy_dla_plików_pdf);
			menuLayoutSave = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odznacz_podpis_cyfrowy_dla_plików_pdf);
			menuShowAll = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych);
			menuShowFilled = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Warunki_połączeń_wydruków);
			menuNew = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_zestawów_wydruków_i_wydruków);
			menuExpandAll = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.SzukajDot3);
			SearchMenuItem = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Znajdź_następny);
			menuSortAscending = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Podnieś);
			menuSortDescending = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Obniż);
			menuSortGroup = new DevExpress.Utils.Menu.DXSubMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziomy);
			

			// The four tree-level entries, one each for procedures, contexts, sets and printouts,
			// go into the menuSortGroup submenu further down.
			var mySubitem1 = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Procedur);
			var mySubitem2 = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Kontekstów);
			var mySubitem3 = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Zestawów_wydruków);
			var mySubitem4 = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Wydruków);
			

			
			// The tree's built-in add, edit and delete items get handlers and the Ins, Ctrl+Enter
			// and Del shortcuts.
			treeList.AddNewItemMenuItem.Click += OnAddClicked;
			treeList.AddNewItemMenuItem.Shortcut = Shortcut.Ins;

			treeList.EditItemMenuItem.Click += OnEditClicked;
			treeList.EditItemMenuItem.Shortcut = (Shortcut)(Keys.Control | Keys.Enter);

			treeList.DeleteSelectedItemsMenuItem.Click += OnShowPreview;
			treeList.DeleteSelectedItemsMenuItem.Shortcut = Shortcut.Del;

			//ELEMENTY PONIŻEJ SĄ TYLKO I WYŁĄCZNIE NA POTRZEBY MENU KONTEKSTOWEGO

			menuEdit.Click += OnConnectClicked;
			menuEdit.BeginGroup = true;
			treeList.AddCustomMenuItem(menuEdit);

			menuDelete.Click += OnDisconnectClicked;
			treeList.AddCustomMenuItem(menuDelete);

						//------------------------------
			menuSortAscending.BeginGroup = true;
			menuSortAscending.Click += OnPrintClicked;
			treeList.AddCustomMenuItem(menuSortAscending);

			menuSortDescending.Click += OnExportClicked;
			treeList.AddCustomMenuItem(menuSortDescending);
						//------------------------------
			menuCopy.Click += OnRefreshClicked;
			menuCopy.Shortcut = Shortcut.CtrlShiftD;
			menuCopy.BeginGroup = true;
			treeList.AddCustomMenuItem(menuCopy);

			menuMoveUp.Click += OnSortClicked;
			treeList.AddCustomMenuItem(menuMoveUp);
			
                        // Non-administrators do not see this entry at all; it is hidden, not just
                        // disabled.
                        if (((Presenter<IKonfiguracjaWydrukowView>)presenter).Context.LoginData.IsAdmin==false)menuMoveUp.Visible=false;
			//------------------------------
			menuMoveDown.Click += OnCloseClicked;
			menuMoveDown.BeginGroup = true;
			treeList.AddCustomMenuItem(menuMoveDown);

			menuShowFilled.BeginGroup = true;
			menuShowFilled.Click += OnShareReportsClick;
			treeList.AddCustomMenuItem(menuShowFilled);

			//------------------------------
			menuCollapseAll.BeginGroup = true;
			menuCollapseAll.Click += OnImportSetsClick;
			treeList.AddCustomMenuItem(menuCollapseAll);

			treeList.AddCustomMenuItem(menuRefresh);
			menuRefresh.Click += OnExportSetsClick;

			treeList.AddCustomMenuItem(menuPrint);
			menuPrint.Click += OnExportReportsClick;

			treeList.AddCustomMenuItem(menuExport);
			menuExport.Click += OnImportReportsClick;

			treeList.AddCustomMenuItem(menuLayoutGroup);

			//------------------------------
			if (presenter.TrybLista==true) menuNew.Enabled=false;
			menuNew.Click += OnDataChangedClicked;
			menuNew.Shortcut = Shortcut.CtrlShiftW;
			treeList.AddCustomMenuItem(menuNew);
			menuNew.BeginGroup = true;

			menuExpandAll.Click += OnGroupClicked;
			treeList.AddCustomMenuItem(menuExpandAll);
			menuExpandAll.Shortcut = Shortcut.CtrlShiftF;
			menuExpandAll.BeginGroup = true;

			SearchMenuItem.Click += OnSelectAllClicked;
			SearchMenuItem.Shortcut = Shortcut.F3;
			// The search-next item starts disabled and is not enabled in this method.
			SearchMenuItem.Enabled = false;
			treeList.AddCustomMenuItem(SearchMenuItem);

			//------------------------------
			menuSortGroup.BeginGroup = true;
			treeList.AddCustomMenuItem(menuSortGroup);

			mySubitem1.Click += OnCollapseAllClicked;
			mySubitem2.Click += OnPasteClicked;
			mySubitem3.Click += OnDeleteClicked;
			mySubitem4.Click += OnMoveUpClicked;

			menuSortGroup.Items.Add(mySubitem1);
			menuSortGroup.Items.Add(mySubitem2);
			menuSortGroup.Items.Add(mySubitem3);
			menuSortGroup.Items.Add(mySubitem4);

			//------------------------------
			treeList.AddCustomMenuItem(menuPreview);
			menuPreview.BeginGroup = true;
			menuPreview.Click += OnExportNodeMapClick;

			// The electronic-copy and PDF-signature entries exist only outside list mode and for
			// regular printouts. They start disabled.
			if (!presenter.TrybLista && printoutKind == RodzajeWydrukow.Wydruki)
			{
				// The electronic-copy submenu and the three entries after it are created disabled.
				menuViewGroup.Enabled = false;

				menuViewList.Click += OnMoveDownClicked;
				menuViewTree.Click += OnPageSetupClicked;
				treeList.AddCustomMenuItem(menuViewGroup);
				menuViewGroup.BeginGroup = true;

				menuViewDetails.Enabled = false;
				menuViewDetails.Click += OnClearArchiveCopyClicked;
				treeList.AddCustomMenuItem(menuViewDetails);

				menuLayoutReset.Enabled = false;
				menuLayoutReset.Click += OnHelpClicked;
				treeList.AddCustomMenuItem(menuLayoutReset);
				menuLayoutReset.BeginGroup = true;

				menuLayoutSave.Enabled = false;
				menuLayoutSave.Click += OnOptionsClicked;
				treeList.AddCustomMenuItem(menuLayoutSave);
				
			}

			menuShowAll.BeginGroup = true;
			menuShowAll.Shortcut = Shortcut.CtrlA;
			menuShowAll.Click += OnRestoreStandardClick;
			treeList.AddCustomMenuItem(menuShowAll);
			
			menuSetDefault.BeginGroup = true;
			menuSetDefault.Click += OnExportImportDefinitionsClick;
			treeList.AddCustomMenuItem(menuSetDefault);

			
			
		}

		/// <summary>
		/// The three auto-run entries differ only in the WydrukAutoAkcja value they pass to
		/// SetAutoRunAction.
		/// </summary>
		private void OnAutoRunOnOpenClick(object sender, EventArgs e) {
			SetAutoRunAction(e, WydrukAutoAkcja.Start);
		}

		private void OnAutoRunBeforeSaveClick(object sender, EventArgs e) {
			SetAutoRunAction(e, WydrukAutoAkcja.PrzedZapisem);
		}

		private void OnAutoRunAfterSaveClick(object sender, EventArgs e) {
			SetAutoRunAction(e, WydrukAutoAkcja.PoZapisie);
		}

		/// <summary>
		/// Toggles one auto-run row per procedure and action for the printout on the focused node,
		/// which must carry a PodlaczenieWydruku tag. If no row exists, one is inserted. If the row
		/// already points to this printout with the same standard flag, it is deleted. Otherwise it
		/// is updated to this printout. For example, clicking the same printout twice inserts a row
		/// and then removes it, while clicking a different printout replaces the row. After the
		/// command, the branch holding the printout is refreshed.
		/// </summary>
		private void SetAutoRunAction(EventArgs e, WydrukAutoAkcja akcja)
		{
			PodlaczenieWydruku item = treeList.FocusedNode.GetValue("tag") as PodlaczenieWydruku;
			((Presenter<IKonfiguracjaWydrukowView>)presenter).Context.Data.SqlUtils.ExecuteSqlQuery(string.Format("IF NOT EXISTS(SELECT * FROM cdn.WdrAuto WHERE WdA_ProcID = {0} AND WdA_Akcja = {1}) INSERT INTO cdn.WdrAuto (WdA_ProcID, WdA_Akcja, WdA_Standardowy, WdA_WdrID) VALUES({0}, {1}, {2}, {3}) ELSE IF EXISTS(SELECT * FROM cdn.WdrAuto WHERE WdA_ProcID = {0} AND WdA_Akcja = {1} AND WdA_Standardowy = {2} AND WdA_WdrID = {3}) DELETE cdn.WdrAuto WHERE WdA_ProcID = {0} AND WdA_Akcja = {1} ELSE UPDATE cdn.WdrAuto SET WdA_Standardowy = {2}, WdA_WdrID = {3} WHERE WdA_ProcID = {0} AND WdA_Akcja = {1}", Convert.ToInt32(procedureId), (int)akcja, item.Wydruk.Standardowy ? 1 : 0, item.Wydruk.ID), true);

			// The printout's grandparent decides which branch to refresh. Under a context, the
			// node above that context is refreshed. Under a procedure, the procedure node itself
			// is refreshed. For any other grandparent type, nothing is refreshed.
			var t = PobierzTypWezla(treeList.FocusedNode.ParentNode.ParentNode);
			if (t == TypWezlaWydruk.Kontekst)
				OdswiezWezel(treeList.FocusedNode.ParentNode.ParentNode.ParentNode, GetFocusedNodeId());
			else if (t == TypWezlaWydruk.Procedura)
				OdswiezWezel(treeList.FocusedNode.ParentNode.ParentNode, GetFocusedNodeId());
		}

		/// <summary>
		/// Passes the focused tag to the node-map export dialog only for the root, procedure,
		/// context, set-connection and printout-connection types. Any other tag is sent as null.
		/// The dialog is disposed when it closes.
		/// </summary>
		private void OnExportNodeMapClick(object sender, EventArgs e)
		{
			object drzewoWydrukow = null;

			if (treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowRoot ||
				treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowProcedura ||
				treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowKontekst ||
				treeList.FocusedNode.GetValue("tag") is PodlaczenieZestawuWydrukow ||
				treeList.FocusedNode.GetValue("tag") is PodlaczenieWydruku)
			{
				drzewoWydrukow = treeList.FocusedNode.GetValue("tag");
			}

			using (var view = new EksportMapyWezlaView(viewContext, printoutKind, drzewoWydrukow))
			{
				viewContext.ViewManager.ShowDialog(ParentForm, view);
			}
		}

		/// <summary>
		/// Passes the click straight to the menuOperationsHandler delegate.
		/// </summary>
		private void OnExportImportDefinitionsClick(object sender, EventArgs e) {
			menuOperationsHandler.Invoke(sender, e);
		}

		/// <summary>
		/// Asks for confirmation first. The restore runs only on Yes, and the success message
		/// appears only after odtwarzajStandardowe returns without an exception.
		/// </summary>
		private void OnRestoreStandardClick(object sender, EventArgs e)
		{
			var result = viewContext.ViewManager.ShowMessage(OptimaMessageId.Warning2, new MessageParameter("%1", Optima.Common.View.WinForms.Properties.Wydruki_Resources.wykonać_odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych));
			if (result == DialogResult.Yes)
			{
				presenter.odtwarzajStandardowe();
				viewContext.ViewManager.ShowMessage(MessageType.InformationWithoutCancel, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Operacja_wykonana_pomyślnie);
			}
		}

		/// <summary>
		/// Non-administrators get a message and return before any window is created.
		/// </summary>
		private void OnShareReportsClick(object sender, EventArgs e)
		{
			if (((Presenter<IKonfiguracjaWydrukowView>)presenter).Context.LoginData.IsAdmin == false)
			{
				viewContext.ViewManager.ShowMessage(OptimaMessageId.YouMustBeAnAdministrator, Optima.Common.View.WinForms.Properties.Wydruki_Resources.udostępniania_wydruków);
				return;
			}
			WarunekAutoView warunekAutoView = new WarunekAutoView(viewContext, presenter.Repozytorium, printoutKind);
			// When the condition window closes, the whole tree is reloaded with LoadTree, not just
			// one branch.
			warunekAutoView.ViewClosed += OnConditionWindowClosed;
			viewContext.ViewManager.ShowModal(ParentForm, warunekAutoView);
		}

		private void OnConditionWindowClosed(object sender, EventArgs e) {
			LoadTree();
		}

		/// <summary>
		/// A set connection passes its underlying set, not the connection. Root, procedure, context
		/// and set tags are passed as they are. Anything else, including a printout connection,
		/// gives null. The two bool flags are (true, false) here, (false, false) in
		/// OnExportSetsClick, (true, true) in OnExportReportsClick and (false, true) in
		/// OnImportReportsClick.
		/// </summary>
		private void OnImportSetsClick(object sender, EventArgs e)
		{
			object wezel = null;

			var wezelZestawu = treeList.FocusedNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
			if (wezelZestawu != null)
			{
				wezel = wezelZestawu.ZestawWydrukow;
			}
			else if (treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowRoot ||
						treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowProcedura ||
						treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowKontekst ||
						treeList.FocusedNode.GetValue("tag") is ZestawWydrukow)
			{
				wezel = treeList.FocusedNode.GetValue("tag");
			}

			var eksportImportView = new EksportImportView(viewContext, presenter.Repozytorium, printoutKind, true, false, wezel, ParentForm);
			viewContext.ViewManager.ShowModal(ParentForm, eksportImportView);
		}

		private void OnExportSetsClick(object sender, EventArgs e)
		{
			object wezel = null;
			var wezelZestawu = treeList.FocusedNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
			if (wezelZestawu != null)
			{
				wezel = wezelZestawu.ZestawWydrukow;
			}
			else if (treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowRoot ||
						treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowProcedura ||
						treeList.FocusedNode.GetValue("tag") is DrzewoWydrukowKontekst ||
						treeList.FocusedNode.GetValue("tag") is ZestawWydrukow)
			{
				wezel = treeList.FocusedNode.GetValue("tag");
			}

			var eksportImportView = new EksportImportView(viewContext, presenter.Repozytorium, printoutKind, false, false, wezel, ParentForm);
			// Only the variants with false as the first flag subscribe to EksportWykonany, which
			// refreshes the tree through OdswiezWezel.
			eksportImportView.EksportWykonany += OnExportCompleted;
			viewContext.ViewManager.ShowModal(ParentForm, eksportImportView);
		}

		private void OnExportCompleted(object sender, EventArgs e) {
			OdswiezWezel();
		}

		/// <summary>
		/// Unlike the set handlers, a printout connection passes its Wydruk here. Root, procedure
		/// and context nodes give null.
		/// </summary>
		private void OnExportReportsClick(object sender, EventArgs e)
		{
			object wezel = null;
			var wezelZestawu = treeList.FocusedNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
			var wezelWydruku = treeList.FocusedNode.GetValue("tag") as PodlaczenieWydruku;
			if (wezelZestawu != null)
			{
				wezel = wezelZestawu.ZestawWydrukow;
			}
			else if (wezelWydruku != null)
			{
				wezel = wezelWydruku.Wydruk;
			}
			else if (treeList.FocusedNode.GetValue("tag") is ZestawWydrukow)
			{
				wezel = treeList.FocusedNode.GetValue("tag");
			}

			var eksportImportView = new EksportImportView(viewContext, presenter.Repozytorium, printoutKind, true, true, wezel, ParentForm);
			viewContext.ViewManager.ShowModal(ParentForm, eksportImportView);
		}

		/// <summary>
		/// Same node selection as OnExportReportsClick. The only differences are the first flag
		/// (false) and the refresh after EksportWykonany.
		/// </summary>
		private void OnImportReportsClick(object sender, EventArgs e)
		{
			object wezel = null;
			var wezelZestawu = treeList.FocusedNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
			var wezelWydruku = treeList.FocusedNode.GetValue("tag") as PodlaczenieWydruku;
			if (wezelZestawu != null)
			{
				wezel = wezelZestawu.ZestawWydrukow;
			}
			else if (wezelWydruku != null)
			{
				wezel = wezelWydruku.Wydruk;
			}
			else if (treeList.FocusedNode.GetValue("tag") is ZestawWydrukow)
			{
				wezel = treeList.FocusedNode.GetValue("tag");
			}

			var eksportImportView = new EksportImportView(viewContext, presenter.Repozytorium, printoutKind, false, true, wezel, ParentForm);
			eksportImportView.EksportWykonany += OnExportCompleted;
			viewContext.ViewManager.ShowModal(ParentForm, eksportImportView);
		}

		/// <summary>
		/// Forwards to the menuListHandler delegate with the original sender and arguments.
		/// </summary>
		private void RaiseDataChanged(object sender, EventArgs e) {
			menuListHandler.Invoke(sender, e);
		}
	}
}
