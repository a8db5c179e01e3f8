using log4net;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Logic;
using DevExpress.XtraTreeList.Menu;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {
        #region Metody

        /// <summary>
        /// Dodaje węzeł procedury wraz z jej kontekstami i podłączonymi zestawami wydruków
        /// </summary>
		private int AddProcedureNode(DrzewoWydrukowProcedura proc, int idParent)
        {
            // Keeps the id given to the procedure row, so context and set-connection children can
            // name it as their parent and the caller gets it back. nextNodeId is the shared
            // counter and goes up by one for each row added.
            int idW = nextNodeId;

            // A procedure row stores kontid 0, zesid -1 and wydid -1, with std true. So the
            // getters below return these values for it; for example, PobierzZesWydIdWezla gives -1
            // and PobierzKontIdWezla gives 0.
            DataRow rowP = nodeTable.NewRow();
            rowP["id"] = nextNodeId;
            rowP["parentid"] = idParent;
            rowP["icon"] = 8;
            rowP["name"] = proc.Nazwa;
            rowP["Wydruki"] = proc.Nazwa;
            rowP["procid"] = (int)proc.ProcID;
            rowP["kontid"] = 0;
            rowP["std"] = true;
            rowP["zesid"] = -1;
            rowP["wydid"] = -1;
            rowP["typ"] = (int)TypWezlaWydruk.Procedura;
            rowP["tag"] = proc;
            nodeTable.Rows.Add(rowP);
            nextNodeId++;

            // Each context is added under this procedure's row id and is given the procedure's
            // ProcID.
            foreach (DrzewoWydrukowKontekst kon in proc.Konteksty)
            {
                AddContextNode(kon, idW, (int)proc.ProcID);
            }

            // The six default fields are shared state and are set before the loop that adds set
            // connections, so they hold this procedure's values while its sets are added. The
            // repository is only asked when there is at least one set connection.
            if (proc.PodlaczeniaZestawowWydrukow.Count > 0)
            {
                // Context 0 is passed. Any kind other than Wydruki is looked up as FunkcjaDodatkowa.
                presenter.Repozytorium.PobierzIDDomyslnegoWydruku(proc.ProcID, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultStandard, out defaultSetId, out defaultPrintId);
                // The same lookup through PobierzIDDomyslnegoWydrukuOpe0 fills the separate
                // defaultOperator* fields.
                presenter.Repozytorium.PobierzIDDomyslnegoWydrukuOpe0(proc.ProcID, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultOperatorStandard, out defaultOperatorSetId, out defaultOperatorPrintId);
            }
            else
            {
                // A procedure with an empty PodlaczeniaZestawowWydrukow list skips both repository
                // calls and resets all six fields to false or 0.
                defaultStandard = defaultOperatorStandard = false;
                defaultSetId = defaultOperatorSetId = 0;
                defaultPrintId = defaultOperatorPrintId = 0;
            }

            foreach (PodlaczenieZestawuWydrukow podWyZest in proc.PodlaczeniaZestawowWydrukow)
            {
                AddSetConnectionNode(podWyZest, idW);
            }

            // The procedure row's id, not nextNodeId, which by now points past all the child rows.
            return idW;
        }

        /// <summary>
        /// Zwraca pole wskazujące na typ wezła bieżącego
        /// </summary>
        public TypWezlaWydruk PobierzTypWezla(TreeListNode node)
        {
            // A null node gives None instead of throwing. This is what happens for a missing
            // PrevNode or NextNode in ConfigurePopupMenu.
            if (node == null)
                return TypWezlaWydruk.None;

            
            // The typ column holds the enum cast to int, as AddProcedureNode writes it.
            object typ = node.GetValue("typ");

            // Only stored values the enum defines map onto it. A missing or non-int value (for
            // example DBNull) and anything else give None.
            if(typ is int && Enum.IsDefined(typeof(TypWezlaWydruk), typ))
                return (TypWezlaWydruk)typ;
            else
                return TypWezlaWydruk.None;
        }
        /// <summary>
        /// Zwraca ID procedury wezla
        /// </summary>
        public int PobierzProcIdWezla(TreeListNode node)
        {
            // A null node or a non-int value (such as DBNull) gives -1.
            if (node == null)
                return -1;
            object o = node.GetValue("procid");
            if (o is int)
                return (int)o;
            else
                return -1;
        }
        /// <summary>
        /// Zwraca ID kontekstu wezla
        /// </summary>
        public int PobierzKontIdWezla(TreeListNode node)
        {
            // Same pattern for kontid. Note that a procedure row stores 0 here, not -1.
            if (node == null)
                return -1;
            object o = node.GetValue("kontid");
            if (o is int)
                return (int)o;
            else
                return -1;
        }
        /// <summary>
        /// Zwraca ID wydruku dla wezla
        /// </summary>
        public int PobierzWydIdWezla()
        {
            // Reads the print id of whichever node currently has focus.
            return GetNodeWydId(treeList.FocusedNode);
        }
        private int GetNodeWydId(TreeListNode node)
        {
            if (node == null)
                return -1;
            object o = node.GetValue("wydid");
            if (o is int)
                return (int)o;
            else
                return -1;
        }
        /// <summary>
        /// Zwraca ID zestawu wydruków wezla
        /// </summary>
        public int PobierzZesWydIdWezla(TreeListNode node)
        {
            // For a procedure row this gives -1, the same value as for a null node, because
            // AddProcedureNode stores -1 in zesid.
            if (node == null)
                return -1;
            object o = node.GetValue("zesid");
            if (o is int)
                return (int)o;
            else
                return -1;
        }
        /// <summary>
        /// Zwraca informację, czy aktualny węzeł jest standardowy
        /// </summary>
        public bool PobierzStandardowaWezla()
        {
            // Uses the focused node; a tree with no focused node reports true.
            return PobierzStandardowaWezla(treeList.FocusedNode);
        }
        /// <summary>
        /// Zwraca informację, czy węzeł jest standardowy
        /// </summary>
        public bool PobierzStandardowaWezla(TreeListNode node)
        {
            // A null node counts as standard, while a value that isn't bool counts as
            // non-standard. So when ConfigurePopupMenu compares against a missing neighbour, that
            // neighbour is treated as standard.
            if (node == null)
                return true;
            object o = node.GetValue("std");
            if (o is bool)
                return (bool)o;
            else
                return false;
        }
        /// <summary>
        /// Zwraca podłączenie zestawu wydruków we wskazanym lub aktualnym wezle
        /// </summary>
        public PodlaczenieZestawuWydrukow PobierzPodZesWydWezla(TreeListNode node)
        {
            // For a print-connection node, the set connection is taken from the parent's tag. For
            // a set-connection node, it is the node's own tag. Any other tag gives null.
            if (node == null)
                return null;

            if (node.GetValue("tag") is PodlaczenieWydruku)
                return node.ParentNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
                return node.GetValue("tag") as PodlaczenieZestawuWydrukow;
            else
                return null;
        }
        /// <summary>
        /// Zwraca obiekt zestawu wydruków dla wskazanego lub aktualnego wezła
        /// </summary>
        public ZestawWydrukow PobierzZesWydWezla(TreeListNode node)
        {
            // Has no null check. For a print node, the parent's tag may hold the set itself or a
            // set connection, and the first test catches the former before the second reads
            // ZestawWydrukow through the connection.
            if (node.GetValue("tag") is PodlaczenieWydruku && node.ParentNode.GetValue("tag") is ZestawWydrukow)
                return node.ParentNode.GetValue("tag") as ZestawWydrukow;
            else if (node.GetValue("tag") is PodlaczenieWydruku)
                return (node.ParentNode.GetValue("tag") as PodlaczenieZestawuWydrukow).ZestawWydrukow;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
                return (node.GetValue("tag") as PodlaczenieZestawuWydrukow).ZestawWydrukow;
            else if (node.GetValue("tag") is ZestawWydrukow)
                return node.GetValue("tag") as ZestawWydrukow;
            else
                return null;
        }

        /// <summary>
        /// Gives the Lp position number of a print or set connection, and -1 for any other tag.
        /// </summary>
        private int GetNodeLp(TreeListNode node)
        {
            if (node.GetValue("tag") is PodlaczenieWydruku)
                return (node.GetValue("tag") as PodlaczenieWydruku).Lp;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
                return (node.GetValue("tag") as PodlaczenieZestawuWydrukow).Lp;
            else
                return -1;
        }

        /// <summary>
        /// Takes the name from whichever model object is in the tag (print, set, context or
        /// procedure), otherwise an empty string.
        /// </summary>
        private string GetNodeName(TreeListNode node)
        {
            if (node.GetValue("tag") is PodlaczenieWydruku)
                return (node.GetValue("tag") as PodlaczenieWydruku).Wydruk.Nazwa;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
                return (node.GetValue("tag") as PodlaczenieZestawuWydrukow).ZestawWydrukow.Nazwa;
            else if (node.GetValue("tag") is DrzewoWydrukowKontekst)
                return (node.GetValue("tag") as DrzewoWydrukowKontekst).Nazwa;
            else if (node.GetValue("tag") is DrzewoWydrukowProcedura)
                return (node.GetValue("tag") as DrzewoWydrukowProcedura).Nazwa;
            else
                return "";
        }
        /// <summary>
        /// Sprawdza czy węzeł zawiera podłączone pod zestaw wydruki
        /// </summary>
        public bool PobierzCzyMaDzieci()
        {
            // Looks at tree children first. Failing that, a set connection counts as having
            // children when its model already lists prints, even if the tree holds no child nodes
            // for it.
            TreeListNode node = treeList.FocusedNode;

            if (node.HasChildren)
                return true;

            if (node.GetValue("tag") == null)
                return false;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
            {
                PodlaczenieZestawuWydrukow pod = (PodlaczenieZestawuWydrukow)node.GetValue("tag");
                return pod.ZestawWydrukow.PodlaczeniaWydrukow.Count > 0;
            }
            else
                return false;
        }
        /// <summary>
        /// Sprawdza czy węzeł zawiera podłączone pod zestaw wydruki
        /// </summary>
        public bool PobierzCzyMaDzieci(TreeListNode node)
        {
            // Same test as the overload above, for a given node, which must not be null.
            if (node.HasChildren)
                return true;

            if (node.GetValue("tag") == null)
                return false;
            else if (node.GetValue("tag") is PodlaczenieZestawuWydrukow)
            {
                PodlaczenieZestawuWydrukow pod = (PodlaczenieZestawuWydrukow)node.GetValue("tag");
                return pod.ZestawWydrukow.PodlaczeniaWydrukow.Count > 0;
            }
            else
                return false;
        }

        #endregion

        #region Obsługa przeciągania i upuszczania

        /// <summary>
        /// Od razu wyłącza opcje menu które odnoszą się do niedostępnych
        /// funkcjonalności
        /// </summary>
        private void ConfigurePopupMenu(object sender, MenuEventArgs e)
		{
            // Enables every popup item first, so nothing disabled on an earlier opening carries
            // over; the code below only switches items off or back on. It expects e.PopupMenu to
            // be a DXSubMenuItem.
            foreach (DevExpress.Utils.Menu.DXMenuItem item in ((DevExpress.Utils.Menu.DXSubMenuItem)e.PopupMenu).Items)
                item.Enabled = true;

            // In list mode these editing items stay off whatever node is focused.
            if (presenter.TrybLista)
            {
                menuNew.Enabled = false;
                menuSetDefault.Enabled = false;
                menuCopy.Enabled = false;
                menuMoveUp.Enabled = false;
                menuSortGroup.Enabled = false;
                menuPreview.Enabled = false;
            }

            // Hidden by default; only the print-node branch can show it again.
            menuLayoutGroup.Visible = false;

			TreeListNode focusedNode = treeList.FocusedNode;
            // tNode selects one of three branches: a connected print, a set connection, or every
            // other kind, including procedure nodes.
            TypWezlaWydruk tNode = this.PobierzTypWezla(focusedNode);
            if (tNode == TypWezlaWydruk.Wydruk)
            {
                treeList.AddNewItemMenuItem.Caption = Properties.Wydruki_Resources.Dodaj_wydruk_do_tego_zestawu;
                treeList.EditItemMenuItem.Caption = Properties.Wydruki_Resources.Edytuj_wydruk;
                treeList.DeleteSelectedItemsMenuItem.Caption = Properties.Wydruki_Resources.Usuń_wydruk;
                menuEdit.Caption = Properties.Wydruki_Resources.Podłącz_wydruk_do_tego_zestawu;
                menuDelete.Caption = Properties.Wydruki_Resources.Odłącz_wydruk;

                // A standard print can only be changed in supervisor mode. Otherwise adding,
                // deleting, connecting and both sort moves are switched off.
                if (PobierzStandardowaWezla(focusedNode) && !presenter.SupervisorMode)
                {
                    treeList.AddNewItemMenuItem.Enabled = false;
                    treeList.DeleteSelectedItemsMenuItem.Enabled = false;
                    menuEdit.Enabled = false;
                    menuDelete.Enabled = false;
                    menuSortDescending.Enabled = false;
                    menuSortAscending.Enabled = false;
                }
                else
                {

                    // Moving down is allowed only when the next sibling is also a print with the
                    // same standard flag. For example, the last print in a set has a null
                    // NextNode, which PobierzTypWezla maps to None, so this item is disabled.
                    if (!(PobierzTypWezla(focusedNode.NextNode) == TypWezlaWydruk.Wydruk && focusedNode.NextNode != null) ||
                        PobierzStandardowaWezla(focusedNode) != PobierzStandardowaWezla(focusedNode.NextNode))
                        menuSortDescending.Enabled = false;
                    if (!(PobierzTypWezla(focusedNode.PrevNode) == TypWezlaWydruk.Wydruk && focusedNode.PrevNode != null) ||
                        PobierzStandardowaWezla(focusedNode) != PobierzStandardowaWezla(focusedNode.PrevNode))
                        menuSortAscending.Enabled = false;
                }

                // Collapsing, refreshing and exporting are switched off for print nodes.
                menuCollapseAll.Enabled = false;
                menuRefresh.Enabled = false;
                menuExport.Enabled = false;

                // The tag may be a PodlaczenieWydrukuNaDrzewie or a plain PodlaczenieWydruku. In
                // the second case the as-cast gives null and reading Wydruk throws, so the catch
                // reads Wydruk through PodlaczenieWydruku instead.
                Wydruk w = null;
                try
                {
                    w = ((PodlaczenieWydruku)(focusedNode.GetValue("tag") as PodlaczenieWydrukuNaDrzewie)).Wydruk;
                }
                catch (Exception)
                {
                    w = (focusedNode.GetValue("tag") as PodlaczenieWydruku).Wydruk;
                }
               

                // Shown only in a form window, for an additional function whose parent's parent is not a
                // root node.
                menuLayoutGroup.Visible = PrintoutsContextArgs.WindowType == WydrukTypOkna.Formularz
                    && w.Rodzaj == RodzajWydruku.FunkcjaDodatkowa 
                    && focusedNode.ParentNode.ParentNode.Level > 0;

                // The three auto functions of the procedure (on window start, before save, after save)
                // are fetched on every popup. A print is matched by both its standard flag and its
                // ID.
                Wydruk wrFA = presenter.Repozytorium.PobierzFunkcjeAutomatyczna(procedureId, WydrukAutoAkcja.Start);
                Wydruk pzFA = presenter.Repozytorium.PobierzFunkcjeAutomatyczna(procedureId, WydrukAutoAkcja.PrzedZapisem);
                Wydruk porFA = presenter.Repozytorium.PobierzFunkcjeAutomatyczna(procedureId, WydrukAutoAkcja.PoZapisie);
                // A print matches an auto function only if both its Standardowy flag and its ID
                // are equal. So a standard and a non-standard print with the same ID are told
                // apart.
                bool isWyFA = wrFA != null && w.Standardowy == wrFA.Standardowy && w.ID == wrFA.ID;
                bool isPzFA = pzFA != null && w.Standardowy == pzFA.Standardowy && w.ID == pzFA.ID;
                bool isPorFA = porFA != null && w.Standardowy == porFA.Standardowy && w.ID == porFA.ID;


                // These three items carry a mark when the focused print is the window-start, before-save or
                // after-save auto function respectively.
                menuLayoutLoad.Image = (isWyFA ? ResourceManager.GetImage("Wybor16Blue") : null);
                menuLayoutDelete.Image = (isPzFA ? ResourceManager.GetImage("Wybor16Blue") : null);
                menuLayoutRename.Image = (isPorFA ? ResourceManager.GetImage("Wybor16Blue") : null);
            }
            else if (tNode == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                // For a set connection, add and connect act on prints inside the set, while copy
                // and move-up are switched off.
                treeList.AddNewItemMenuItem.Caption = Properties.Wydruki_Resources.Dodaj_wydruk_do_tego_zestawu;
                treeList.EditItemMenuItem.Caption = Properties.Wydruki_Resources.Edytuj_zestaw;
                treeList.DeleteSelectedItemsMenuItem.Caption = Properties.Wydruki_Resources.Usuń_zestaw;
                menuEdit.Caption = Properties.Wydruki_Resources.Podłącz_wydruk_do_tego_zestawu;
                menuDelete.Caption = Properties.Wydruki_Resources.Odłącz_zestaw;
                menuCopy.Enabled = false;
                menuMoveUp.Enabled = false;

                // Same standard/supervisor rule as for prints.
                if (PobierzStandardowaWezla(focusedNode) && !presenter.SupervisorMode)
                {
                    treeList.AddNewItemMenuItem.Enabled = false;
                    treeList.DeleteSelectedItemsMenuItem.Enabled = false;
                    menuEdit.Enabled = false;
                    menuDelete.Enabled = false;
                    menuSortDescending.Enabled = false;
                    menuSortAscending.Enabled = false;
                }
                else
                {
                    // Sort moves need a neighbouring set connection with the same standard flag; a
                    // missing neighbour disables the move.
                    if (!(PobierzTypWezla(focusedNode.NextNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow && focusedNode.NextNode != null) ||
                        PobierzStandardowaWezla(focusedNode) != PobierzStandardowaWezla(focusedNode.NextNode))
                        menuSortDescending.Enabled = false;
                    if (!(PobierzTypWezla(focusedNode.PrevNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow && focusedNode.PrevNode != null) ||
                        PobierzStandardowaWezla(focusedNode) != PobierzStandardowaWezla(focusedNode.PrevNode))
                        menuSortAscending.Enabled = false;
                }

                // Refresh is off for set connections.
                menuRefresh.Enabled = false;
            }
            else // reszta wezlow
            {
                // Starts from a mostly disabled state that the type checks below switch back on in
                // part. Procedure nodes, and any type not tested below, keep this state as it is.
                treeList.AddNewItemMenuItem.Caption = Properties.Wydruki_Resources.Dodaj_zestaw_do_tego_kontekstu;
                treeList.EditItemMenuItem.Caption = Properties.Wydruki_Resources.Edytuj_zestaw;
                treeList.DeleteSelectedItemsMenuItem.Caption = Properties.Wydruki_Resources.Usuń_zestaw;
                menuEdit.Caption = Properties.Wydruki_Resources.Podłącz_zestaw_do_tego_kontekstu;
                menuDelete.Caption = Properties.Wydruki_Resources.Odłącz_zestaw;

                treeList.EditItemMenuItem.Enabled = false;
                treeList.DeleteSelectedItemsMenuItem.Enabled = false;
                menuMoveDown.Enabled = false;
                menuDelete.Enabled = false;
                menuCopy.Enabled = false;
                menuMoveUp.Enabled = false;
                menuSortAscending.Enabled = false;
                menuSortDescending.Enabled = false;
                menuExport.Enabled = false;
                menuPrint.Enabled = false;

                if (tNode == TypWezlaWydruk.Kontekst)
                {
                    // For a context node, the captions switch back to print wording, and adding,
                    // connecting and editing are turned on before the standard check.
                    treeList.AddNewItemMenuItem.Caption = Properties.Wydruki_Resources.Dodaj_wydruk_do_tego_zestawu;
                    menuEdit.Caption = Properties.Wydruki_Resources.Podłącz_wydruk_do_tego_zestawu;

                    treeList.AddNewItemMenuItem.Enabled = true;
                    menuEdit.Enabled = true;
                    treeList.EditItemMenuItem.Enabled = true;
                    
                    // A standard context outside supervisor mode loses add and connect. Otherwise
                    // delete is turned on as well.
                    if (PobierzStandardowaWezla(focusedNode) && !presenter.SupervisorMode)
                    {
                        treeList.AddNewItemMenuItem.Enabled = false;
                        menuEdit.Enabled = false;
                    }
                    else
                    {
                        treeList.AddNewItemMenuItem.Enabled = true;
                        menuEdit.Enabled = true;
                        treeList.DeleteSelectedItemsMenuItem.Enabled = true;
                    }

                    // Among the node kinds in this branch, only contexts get export and print.
                    menuExport.Enabled = true;
                    menuPrint.Enabled = true;
                    menuRefresh.Enabled = false;
                    menuCollapseAll.Enabled = false;
                }
                // For a print not connected to any set, editing is always on and connecting is
                // always off.
                if (tNode == TypWezlaWydruk.WydrukNiepodlaczony)
                {
                    treeList.AddNewItemMenuItem.Caption = Properties.Wydruki_Resources.Dodaj_niepodłącozny_wydruk;
                    treeList.EditItemMenuItem.Caption = Properties.Wydruki_Resources.Edytuj_wydruk;
                    treeList.DeleteSelectedItemsMenuItem.Caption = Properties.Wydruki_Resources.Usuń_wydruk;

                    // In the standard, non-supervisor case only add is switched off; delete stays
                    // off from the defaults above. Otherwise delete is turned on.
                    if (PobierzStandardowaWezla(focusedNode) && !presenter.SupervisorMode)
                    {
                        treeList.AddNewItemMenuItem.Enabled = false;
                    }
                    else
                        treeList.DeleteSelectedItemsMenuItem.Enabled = true;
                    
                    treeList.EditItemMenuItem.Enabled = true;
                    menuEdit.Enabled = false;
                    menuRefresh.Enabled = false;
                    menuCollapseAll.Enabled = false;
                }
                // Also reached when no node has focus, because PobierzTypWezla returns None for
                // null.
                if (tNode == TypWezlaWydruk.None)
                {
                    menuEdit.Enabled = false;
                    treeList.AddNewItemMenuItem.Enabled = false;
                    menuRefresh.Enabled = false;
                    menuCollapseAll.Enabled = false;
                }
            }

            // Compares with the enum's zero value. When tNode equals it, the view and layout items
            // are disabled; for any other value, show-all and show-filled are disabled.
            if (tNode != default(TypWezlaWydruk))
            {
                menuShowAll.Enabled = false;
                menuShowFilled.Enabled = false;
            }
            else
            {
                menuViewDetails.Enabled = false;
                menuViewGroup.Enabled = false;
                menuLayoutSave.Enabled = false;
                menuLayoutReset.Enabled = false;
            }
		}

        /// <summary>
        /// Ustala, czy przeciągany wydruk lub zestaw można upuścić na wskazany węzeł.
        /// Metoda jest wywoływana przy każdym ruchu w obszarze drzewa.
        /// </summary>
		private void OnCalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
		{
            // Starts from accepting the drop; each rejecting branch below resets this to false,
            // and OnNodeDragDrop reads it. dragNode keeps the hovered node as the drop target.
            hasPendingChange = true;
            dragNode = e.Node;
            // A print can be dropped only onto a set connection, and only while the computed image
            // index is 0. Any other pairing falls to the final else and is refused.
            if (e.Node.GetValue("tag") is PodlaczenieZestawuWydrukow && ruchomyWydruk is Wydruk && e.ImageIndex == 0)
            {
                // Bit 8 of KeyState is set by WinForms while Ctrl is held.
                Boolean CTRL = (e.DragArgs.KeyState & 8) > 0 ? true : false;

                bool czyWydrukKopiowany = ((Wydruk)ruchomyWydruk).Standardowy;
                bool czyZbiorowyKopiowany = ((PodlaczenieZestawuWydrukow)e.Node.GetValue("tag")).ZestawWydrukow.Standardowy;

                // With Ctrl held, a non-standard target set or supervisor mode returns early and
                // keeps the drop allowed. A standard target without supervisor mode continues to
                // the check below.
                if (CTRL)
                {
                    if (!czyZbiorowyKopiowany || presenter.SupervisorMode)
                        return;
                }

                // Refuses when the standard flags differ, or when the target is standard outside
                // supervisor mode. For example, a non-standard print onto a standard set is
                // refused, and a standard print onto a standard set is allowed only for a
                // supervisor.
                if (czyZbiorowyKopiowany != czyWydrukKopiowany || (!presenter.SupervisorMode && czyZbiorowyKopiowany))
                {
                    e.DragArgs.Effect = DragDropEffects.None;
                    e.ImageIndex = 3;
                    hasPendingChange = false;
                }
            }
            else if (!(e.Node.GetValue("tag") is PodlaczenieWydruku) && !(e.Node.GetValue("tag") is PodlaczenieZestawuWydrukow)
                && ruchomyWydruk is ZestawWydrukow && e.ImageIndex == 0)
            {
                // A set can be dropped onto any node that is neither a print nor a set connection,
                // such as a context or procedure. With Ctrl held it is accepted at once.
                if (((e.DragArgs.KeyState & 8) > 0))
                {
                    return;
                }
                // Without Ctrl, a standard set can be placed only in supervisor mode.
                if (((ZestawWydrukow)ruchomyWydruk).Standardowy && !presenter.SupervisorMode)
                {
                    e.DragArgs.Effect = DragDropEffects.None;
                    e.ImageIndex = 3;
                    hasPendingChange = false;
                }
            }
            else
            {
                // Every other combination is refused: the effect is set to None and the image
                // index to 3.
                e.DragArgs.Effect = DragDropEffects.None;
                e.ImageIndex = 3;
                hasPendingChange = false;
            }

        }


        /// <summary>
        /// Metoda wywoływana podczas zakończenia przeciągania i upuszczania.
        /// Przenosi lub kopiuje upuszczony wydruk/zestaw pod węzeł docelowy.
        /// </summary>	
		private void OnNodeDragDrop(object sender, DragEventArgs e)
		{
            // If the last hover check refused the target, forcing None here skips all handling
            // below.
            if (!hasPendingChange)
                e.Effect = DragDropEffects.None;

            // Copy connects a new link and keeps the source. Move switches the link and removes
            // the source node. The shared isRefreshing flag records which one applies.
            if (e.Effect == DragDropEffects.Copy)
                isRefreshing = true;
            else
                isRefreshing = false;

			// Here dropNode is the node being dragged, and dragNode (set while hovering) is the
			// target. The dragged node may arrive under either the TreeListNode or the
			// OpTreeListNode data format.
			TreeListNode dropNode = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
            if (dropNode == null)
                dropNode = (TreeListNode)e.Data.GetData(typeof(OpTreeListNode));

            if (e.Effect == DragDropEffects.Copy || e.Effect == DragDropEffects.Move)
            {
                if (ruchomyWydruk is Wydruk)
                {
                    // The target set is built from dragNode's std flag and zesid. ProcID and
                    // KontID for the new link come from the target's set-connection tag.
                    PodlaczenieWydruku wyd = (PodlaczenieWydruku)dropNode.GetValue("tag");
                    bool stand = this.PobierzStandardowaWezla(dragNode);
                    int idZWNodeUczel = this.PobierzZesWydIdWezla(dragNode);
                    int parentIDNodeUcelowy = (int)dragNode.GetValue("id");
                    PodlaczenieZestawuWydrukow pod = (dragNode.GetValue("tag") as PodlaczenieZestawuWydrukow);

                    ZestawWydrukow zw = new ZestawWydrukow(stand, idZWNodeUczel, new RepozytoriumWydrukow());

                    // On move, the existing link is passed to PrzelaczWydruk and the source node
                    // is removed. On copy, only the Wydruk is passed to PodlaczWydruk and the
                    // source node stays.
                    if (!isRefreshing)
                    {
                        PodlaczenieWydrukuNaDrzewie podWydruk = new PodlaczenieWydrukuNaDrzewie(presenter.PrzelaczWydruk(wyd, zw), pod, presenter.Repozytorium, pod.ProcID, pod.KontID, false, false);
                        AddPrintConnectionNode(podWydruk, pod, parentIDNodeUcelowy);
                        treeList.Nodes.Remove(dropNode);
                    }
                    else
                    {
                        PodlaczenieWydrukuNaDrzewie podWydruk = new PodlaczenieWydrukuNaDrzewie(presenter.PodlaczWydruk(wyd.Wydruk, zw), pod, presenter.Repozytorium, pod.ProcID, pod.KontID, false, false);
                        AddPrintConnectionNode(podWydruk, pod, parentIDNodeUcelowy);
                    }

                }
                if (ruchomyWydruk is ZestawWydrukow)
                {
                    // The target's procid and kontid decide where the set is connected. For
                    // example, dropping on a procedure node uses kontid 0, as AddProcedureNode
                    // stores it.
                    PodlaczenieZestawuWydrukow zw = (PodlaczenieZestawuWydrukow)dropNode.GetValue("tag");
                    int kontId = this.PobierzKontIdWezla(dragNode);
                    int procId = this.PobierzProcIdWezla(dragNode);
                    int parentIDNodeUcelowy = (int)dragNode.GetValue("id");
                    if (!isRefreshing)
                    {
                        AddSetConnectionNode(presenter.PrzelaczZestawWydrukow(zw, procId, kontId), parentIDNodeUcelowy);
                        treeList.Nodes.Remove(dropNode);
                    }
                    else
                    {
                        AddSetConnectionNode(presenter.PodlaczZestawWydrukow(zw.ZestawWydrukow, procId, kontId), parentIDNodeUcelowy);
                    }
                    // When ZachowajAktualny or biezacyKontekst is set, saved expansion states are
                    // reapplied to the target and its direct children after the new rows are
                    // added.
                    if (ZachowajAktualny || biezacyKontekst)
                    {
                        ApplyExpandedState(dragNode);
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode itNodes in dragNode.Nodes)
                        {
                            ApplyExpandedState(itNodes);
                        }
                    }

                }
                // Clears the effect once the drop has been handled here, so the tree list does not
                // also carry out its own default move or copy.
                e.Effect = DragDropEffects.None;
            }
        }

		private void HandleNodeEvent(object sender, NodeEventArgs e)
		{
        }

        /// <summary>
        /// Zezwala na przeciąganie tylko wydruku lub zestawu wydruków
        /// </summary>
        private void OnBeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Finds the configuration view either as the parent form itself or through the list
            // view's KonfiguracjaWydrukow_Parent. Any nonzero answer from it cancels the drag
            // before ruchomyWydruk is changed.
            KonfiguracjaWydrukowView parent = null;
            if (this.ParentForm is KonfiguracjaWydrukowView)
                parent = (KonfiguracjaWydrukowView)(object)ParentForm;
            if (this.ParentForm is ListaWydrukowView)
                parent = ((ListaWydrukowView)(object)ParentForm).KonfiguracjaWydrukow_Parent;

            if (parent != null)
            {
                int dec=parent.AnulowaniePersnonalizacjiZmianaStruktury();

                if (dec!=0)
                {
                    e.CanDrag = false;
                    return;
                }
            }

            // Akceptuję przeciąganie tylko wydruku, lub zestawu wydruków
            if (this.PobierzTypWezla(e.Node) == TypWezlaWydruk.Wydruk)
            {
                // A print node stores its Wydruk and a set connection stores its ZestawWydrukow.
                // The later drag handlers branch on this runtime type.
                e.CanDrag = true;
                ruchomyWydruk = ((e.Node.GetValue("tag") as PodlaczenieWydruku).Wydruk);
            }
            else if (this.PobierzTypWezla(e.Node) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                e.CanDrag = true;
                ruchomyWydruk = ((PodlaczenieZestawuWydrukow)e.Node.GetValue("tag")).ZestawWydrukow;
            }
            else
            {
                // Null matches none of the type tests in the later handlers.
                ruchomyWydruk = null;
                e.CanDrag = false;
            }
            
        }

		private void OnNodeChangedSaveExpanded(object sender, NodeChangedEventArgs e)
		{
			// Only Expanded changes are saved. The row is found by the primary key procid, kontid,
			// std, zesid, wydid, so expandedStates must be keyed on those five columns in that
			// order. For example, a procedure node looks up (ProcID, 0, true, -1, -1). If no row
			// matches, nothing is saved.
			if (e.ChangeType == NodeChangeTypeEnum.Expanded)
			{
				DataRow rowE = expandedStates.Rows.Find(new object[] { e.Node.GetValue("procid"), e.Node.GetValue("kontid"), e.Node.GetValue("std"), e.Node.GetValue("zesid"), e.Node.GetValue("wydid") });
                if (rowE != null)
				    rowE["expanded"] = e.Node.Expanded;
			}
		}

        #endregion
    }
}
