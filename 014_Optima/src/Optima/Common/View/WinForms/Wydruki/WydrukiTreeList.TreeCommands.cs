/*
 * Handlers in this part of WydrukiTreeList turn menu clicks and key presses on the printout tree
 * into calls on the presenter, its Repozytorium and the tree control. Most handlers read the
 * focused node, classify it with PobierzTypWezla and act only for certain TypWezlaWydruk values.
 * Edits that change order or structure end by reloading the tree or one branch of it. The expand
 * and collapse handlers walk the children of the first root node, showing progressBar before the
 * walk and hiding it after. The keyboard handler maps F5, F3, Delete, Insert and Ctrl or
 * Ctrl+Shift combinations onto the same operations the menu handlers use, and marks each key it
 * consumes as handled.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Logic.Enums;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Wydruki;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraLayout;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {

        #region Zdarzenia obsługi drzewa

        /// <summary>
        /// The focused node's "tag" value goes to the repository as it is, with no type check in
        /// this handler.
        /// </summary>
        private void SetFirstArchiveCopy(Object a, EventArgs b)
        {

            // The first archive copy goes to the database and the second to IBARD. The same call with
            // false clears the flag.
            presenter.Repozytorium.UstawFlageKopiiEl(treeList.FocusedNode.GetValue("tag"), true, global::Optima.Common.Logic.Wydruki.ArchiwumPlikuWynikowegoWydruku.Baza, true);

        }

        private void SetSecondArchiveCopy(object sender, EventArgs e)
        {
            // Same call as SetFirstArchiveCopy, with the second archive target.
            presenter.Repozytorium.UstawFlageKopiiEl(treeList.FocusedNode.GetValue("tag"), true, global::Optima.Common.Logic.Wydruki.ArchiwumPlikuWynikowegoWydruku.iBard24, true);
        }

        private void ClearArchiveCopy(Object a, EventArgs b)
        {
            // Clearing passes false, and the archive target is the value -1 cast to the enum
            // rather than one of the targets used when setting.
            presenter.Repozytorium.UstawFlageKopiiEl(treeList.FocusedNode.GetValue("tag"), false, (Optima.Common.Logic.Wydruki.ArchiwumPlikuWynikowegoWydruku)(-1), true);
        }

        private void SetPdfSignature(object sender, EventArgs e)
        {
            // Same pattern for the PDF signature flag: the focused tag, true to set, and the same
            // trailing true that the archive-copy calls pass.
            presenter.Repozytorium.UstawFlagePodpisPdf(treeList.FocusedNode.GetValue("tag"), true, true);
        }
        /// <summary>
        /// Mirror of SetPdfSignature with the flag value false.
        /// </summary>
        private void ClearPdfSignature(object sender, EventArgs e)
        {
            presenter.Repozytorium.UstawFlagePodpisPdf(treeList.FocusedNode.GetValue("tag"), false, true);
        }
        private void RaiseDeleteRequested(Object a, EventArgs b)
        {
            // Passes the original sender and arguments on unchanged. Invoke is called on the event
            // directly, so a subscriber must be attached before this menu item is used.
            DeleteRequested.Invoke(a, b);
        }
        private void SearchFromFocused(Object a, EventArgs b)
        {
            // The focused node is passed as both arguments, the same way F3 and
            // ApplySearchParameters start a search.
            Szukaj(treeList.FocusedNode, treeList.FocusedNode);
        }

        private void OpenSearchWindow(Object a, EventArgs b)
        {
            OtworzOknoSzukania(a, b);
        }

        /// <summary>
        /// Menu entry for MoveNodeDown. Unlike Ctrl+Down in uxTree_KeyDown, it checks neither the
        /// neighbour's type nor the standard flag.
        /// </summary>
        private void MoveDownSelected(Object a, EventArgs b)
        {
            MoveNodeDown();
        }

        /// <summary>
        /// Menu entry for MoveNodeUp, with the same lack of neighbour checks as MoveDownSelected.
        /// </summary>
        private void MoveUpSelected(Object a, EventArgs b)
        {
            MoveNodeUp();
        }

        /// <summary>
        /// Only Wydruk and PodlaczenieZestawuWydrukow nodes reach presenter.Podnies, each cast from
        /// the node's tag to its own type. For any other node type nothing moves, but the parent
        /// branch is still refreshed.
        /// </summary>
        private void MoveNodeUp()
        {
            TypWezlaWydruk typWezla = PobierzTypWezla(treeList.FocusedNode);
            if (typWezla == TypWezlaWydruk.Wydruk)
            {
                PodlaczenieWydruku podWyd = (PodlaczenieWydruku)treeList.FocusedNode.GetValue("tag");
                presenter.Podnies(podWyd);
            }
            if (typWezla == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                PodlaczenieZestawuWydrukow podZesWyd = (PodlaczenieZestawuWydrukow)treeList.FocusedNode.GetValue("tag");
                presenter.Podnies(podZesWyd);
            }
            // Refreshes only the parent's branch, passing the id from GetFocusedNodeId taken after
            // the presenter has reordered the items.
            OdswiezWezel(treeList.FocusedNode.ParentNode, GetFocusedNodeId());
        }

        /// <summary>
        /// Counterpart of MoveNodeUp that calls presenter.Obniz, with the same type dispatch and
        /// the same refresh of the parent branch.
        /// </summary>
        private void MoveNodeDown()
        {
            TypWezlaWydruk typWezla = PobierzTypWezla(treeList.FocusedNode);
            if (typWezla == TypWezlaWydruk.Wydruk)
            {
                PodlaczenieWydruku podWyd = (PodlaczenieWydruku)treeList.FocusedNode.GetValue("tag");
                presenter.Obniz(podWyd);
            }
            if (typWezla == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                PodlaczenieZestawuWydrukow podZesWyd = (PodlaczenieZestawuWydrukow)treeList.FocusedNode.GetValue("tag");
                presenter.Obniz(podZesWyd);
            }
            OdswiezWezel(treeList.FocusedNode.ParentNode, GetFocusedNodeId());
        }

        /// <summary>
        /// Starts from a fully collapsed tree and always opens the first root node. The level below
        /// the root is expanded only when biezacyKontekst is false; each child of the root is then
        /// expanded in turn while progressBar tracks the share done.
        /// </summary>
        private void ExpandAllNodes(Object a, EventArgs b)
        {

            treeList.CollapseAll();

            TreeListNode korzen = treeList.Nodes.FirstNode;
            korzen.Expanded = true;

            if (!biezacyKontekst)
            {
                // progressBar.Invoke runs the lambda on the thread that owns the bar and waits for
                // it to finish, so each lambda sees the current value of licznik.
                progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = true));
                Double licznikWezlowProcedury = 1;
                if (korzen != null) licznikWezlowProcedury = korzen.Nodes.Count;
                // Each root child is worth 100 / count percent. The position moves only when the
                // truncated running total equals the next integer. With 200 children (0.5 each),
                // the totals 0.5, 1.0, 1.5 and 2.0 set the position to 1 and then 2. With 4
                // children (25 each), the totals 25, 50, 75 and 100 never equal 1, so the position
                // is not changed.
                Double procentNaWezel = 100 / licznikWezlowProcedury;
                Double totalProcent = 0;
                Double licznik = 0;
                TreeListNode wezelProcedury = korzen.Nodes.FirstNode;
                while (wezelProcedury != null)
                {
                    wezelProcedury.Expanded = true;
                    // The next sibling is read before the counters update. The loop ends when
                    // NextNode returns null after the last child.
                    wezelProcedury = wezelProcedury.NextNode;
                    totalProcent = totalProcent + procentNaWezel;
                    if ((int)totalProcent == (int)licznik + 1)
                    {
                        licznik = licznik + 1;
                        progressBar.Invoke((MethodInvoker)(() => progressBar.Position = (int)licznik));
                    }
                }
                progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = false));
            }
        }

        /// <summary>
        /// Collapses every direct child of the first root node, using the same progress counting as
        /// ExpandAllNodes. The root itself is then left open when biezacyKontekst is false and
        /// closed when it is true. Only the root and its direct children have Expanded changed.
        /// </summary>
        private void CollapseAllNodes(Object a, EventArgs b)
        {
            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = true));
            Double licznikWezlowProcedury = treeList.Nodes.FirstNode.Nodes.Count;
            Double procentNaWezel = 100 / licznikWezlowProcedury;
            Double totalProcent = 0;
            Double licznik = 0;
            TreeListNode korzen = treeList.Nodes.FirstNode;

            foreach (TreeListNode wezelProcedury in treeList.Nodes.FirstNode.Nodes)
            {
                wezelProcedury.Expanded = false;
                totalProcent += procentNaWezel;
                if ((int)totalProcent == (int)licznik + 1)
                {
                    licznik = licznik + 1;
                    progressBar.Invoke((MethodInvoker)(() => progressBar.Position = (int)licznik));
                }
            }
            if (!biezacyKontekst)
            {
                korzen.Expanded = true;
            }
            else
            {
                korzen.Expanded = false;
            }
            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = false));
        }

        /// <summary>
        /// Walks at most three levels below the first root node. At each level, a node of any type
        /// other than TypWezlaWydruk.Wydruk is expanded and its children are visited. A Wydruk node
        /// is collapsed and its children are not visited, and nodes below the third level keep
        /// their state. For example, a procedure node holding a context that holds two Wydruk nodes
        /// ends with the procedure and context open and both Wydruk nodes closed.
        /// </summary>
        private void ExpandExceptContexts(Object a, EventArgs b)
        {
            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = true));
            Double licznikWezlowProcedury = treeList.Nodes.FirstNode.Nodes.Count;
            Double procentNaWezel = 100 / licznikWezlowProcedury;
            Double totalProcent = 0;
            Double licznik = 0;
            TreeListNode korzen = treeList.Nodes.FirstNode;

            foreach (TreeListNode wezelProcedury in treeList.Nodes.FirstNode.Nodes)
            {
                if (PobierzTypWezla(wezelProcedury) != TypWezlaWydruk.Wydruk)
                {
                    wezelProcedury.Expanded = true;
                    foreach (TreeListNode wezelKontekstu in wezelProcedury.Nodes)
                    {
                        if (PobierzTypWezla(wezelKontekstu) != TypWezlaWydruk.Wydruk)
                        {
                            wezelKontekstu.Expanded = true;
                            foreach (TreeListNode wezelWydruku in wezelKontekstu.Nodes)
                                if (PobierzTypWezla(wezelWydruku) != TypWezlaWydruk.Wydruk)
                                    wezelWydruku.Expanded = true;
                                else
                                    wezelWydruku.Expanded = false;
                        }
                        else
                            wezelKontekstu.Expanded = false;
                    }

                }
                else
                    wezelProcedury.Expanded = false;

                // Progress is counted once per child of the root, however many nodes were visited
                // beneath it.
                totalProcent += procentNaWezel;
                if ((int)totalProcent == (int)licznik + 1)
                {
                    licznik = licznik + 1;
                    progressBar.Invoke((MethodInvoker)(() => progressBar.Position = (int)licznik));
                }
            }

            // The root is opened at the end whatever biezacyKontekst holds.
            korzen.Expanded = true;

            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = false));
        }

        /// <summary>
        /// Same three-level walk as ExpandExceptContexts, but the type kept closed is
        /// PodlaczenieZestawuWydrukow. Every other type, Wydruk included, is expanded and descended
        /// into.
        /// </summary>
        private void ExpandExceptGroups(Object a, EventArgs b)
        {
            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = true));
            Double licznikWezlowProcedury = treeList.Nodes.FirstNode.Nodes.Count;
            Double procentNaWezel = 100 / licznikWezlowProcedury;
            Double totalProcent = 0;
            Double licznik = 0;
            TreeListNode korzen = treeList.Nodes.FirstNode;

            foreach (TreeListNode wezelProcedury in treeList.Nodes.FirstNode.Nodes)
            {
                if (PobierzTypWezla(wezelProcedury) != TypWezlaWydruk.PodlaczenieZestawuWydrukow)
                {
                    wezelProcedury.Expanded = true;
                    foreach (TreeListNode wezelKontekstu in wezelProcedury.Nodes)
                    {
                        if (PobierzTypWezla(wezelKontekstu) != TypWezlaWydruk.PodlaczenieZestawuWydrukow)
                        {
                            wezelKontekstu.Expanded = true;
                            foreach (TreeListNode wezelWydruku in wezelKontekstu.Nodes)
                                if (PobierzTypWezla(wezelWydruku) != TypWezlaWydruk.PodlaczenieZestawuWydrukow)
                                    wezelWydruku.Expanded = true;
                                else
                                    wezelWydruku.Expanded = false;
                        }
                        else
                            wezelKontekstu.Expanded = false;
                    }

                }
                else
                    wezelProcedury.Expanded = false;

                totalProcent += procentNaWezel;
                if ((int)totalProcent == (int)licznik + 1)
                {
                    licznik = licznik + 1;
                    progressBar.Invoke((MethodInvoker)(() => progressBar.Position = (int)licznik));
                }
            }

            korzen.Expanded = true;

            progressBar.Invoke((MethodInvoker)(() => progressBar.Visible = false));
        }

        /// <summary>
        /// The sender must be the ParametrySzukaniaWydrukowView that raised the event, because the
        /// as cast gives null for any other sender. All six search settings are copied even when
        /// the text is empty. Only a non-empty text enables SearchMenuItem and runs a search from
        /// the focused node, and that text is what F3 later checks.
        /// </summary>
        private void ApplySearchParameters(Object a, EventArgs b)
        {
            ParametrySzukaniaWydrukowView parametry = a as ParametrySzukaniaWydrukowView;
            SearchText = parametry.Tekst;
            IncludePrintouts = parametry.UwzgledniajWydruki;
            IncludeContexts = parametry.UwzgledniajKonteksty;
            IncludeProcedures = parametry.UwzgledniajProcedury;
            MatchCase = parametry.UwzgledniajWielkoscLiter;
            ExactMatch = parametry.DokladnaZgodnosc;
            if (SearchText != "")
            {
                SearchMenuItem.Enabled = true;
                Szukaj(treeList.FocusedNode, treeList.FocusedNode);
            }
        }

        /// <summary>
        /// Only F5 is marked handled on release, matching the F5 reload in uxTree_KeyDown; every
        /// other key-up passes through.
        /// </summary>
        public void uxTree_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns at once when the tree sits directly on an OpTabPage that is not the selected
        /// page of its TabControl, so keys act only on the visible tab. Modifier state comes from
        /// Control.ModifierKeys rather than from e. Each recognised combination below sets
        /// e.Handled.
        /// </summary>
        public void uxTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeList.Parent is OpTabPage)
            {
                OpTabPage zakladka = (OpTabPage)treeList.Parent;
                if ((object)zakladka.TabControl.SelectedTabPage != (object)zakladka) return;
            }

            bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;
            bool shift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

            if (e.KeyCode == Keys.F5)
            {
                // The reload keeps the selection. aktualnyWezel holds the focused id, and
                // wezelKorzenia is a second result with entries 2 and 3 set to -1 and entry 4 set
                // to 1. After LoadTree, ZaznaczWezel first gets that changed id starting from the
                // first root node, then the full id starting from whatever node is focused at that
                // point.
                int[] aktualnyWezel = GetFocusedNodeId();
                int[] wezelKorzenia = GetFocusedNodeId();
                wezelKorzenia[2] = -1;
                wezelKorzenia[3] = -1;
                wezelKorzenia[4] = 1;
                LoadTree();
                ZaznaczWezel(wezelKorzenia, treeList.Nodes.FirstNode);
                ZaznaczWezel(aktualnyWezel, treeList.FocusedNode);
                e.Handled = true;
            }
            // Delete acts only on Wydruk and PodlaczenieZestawuWydrukow nodes, and only when the
            // node is not standard or presenter.SupervisorMode is set. The two types are
            // exclusive, so at most one of these blocks raises DeleteRequested.
            if (e.KeyCode == Keys.Delete && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk
                && (!PobierzStandardowaWezla(treeList.FocusedNode) || presenter.SupervisorMode))
            {
                DeleteRequested.Invoke(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                && (!PobierzStandardowaWezla(treeList.FocusedNode) || presenter.SupervisorMode))
            {
                if (!e.Handled)
                    DeleteRequested.Invoke(sender, e);
                e.Handled = true;
            }
            // F3 repeats the last search only when ApplySearchParameters has left a non-empty
            // SearchText.
            if (e.KeyCode == Keys.F3 && SearchText != "")
            {
                Szukaj(treeList.FocusedNode, treeList.FocusedNode);
                e.Handled = true;
            }
            // Ctrl+Shift+D works only on Wydruk nodes, while Ctrl+Shift+F and Ctrl+Shift+W work
            // whatever node is focused.
            if (ctrl && shift && e.KeyCode == Keys.D && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                ToggleDefaultConnection(sender, e);
                e.Handled = true;
            }
            if (ctrl && shift && e.KeyCode == Keys.F)
            {
                OtworzOknoSzukania(sender, e);
                e.Handled = true;
            }
            if (ctrl && shift && e.KeyCode == Keys.W)
            {
                RaiseDataChanged(sender, e);
                e.Handled = true;
            }
            // Ctrl+Enter opens the edit window for Wydruk and PodlaczenieZestawuWydrukow nodes;
            // other node types are left unhandled.
            if (ctrl && e.KeyCode == Keys.Return && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                OtworzOknoEdycji(sender, e);
                e.Handled = true;
            }
            if (ctrl && e.KeyCode == Keys.Return && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                OtworzOknoEdycji(sender, e);
                e.Handled = true;
            }
            if (ctrl && e.KeyCode == Keys.Down)
            {
                // A move needs all of these: the focused node and its next sibling are both
                // Wydruk, the sibling is not the parent, the user is in supervisor mode or the
                // node is not standard, and both nodes share the same standard flag. For example,
                // a non-standard Wydruk directly above a standard one stays in place even in
                // supervisor mode, because the flags differ.
                TreeListNode wezel = treeList.FocusedNode;
                bool przesunWydruk = PobierzTypWezla(wezel.NextNode) == TypWezlaWydruk.Wydruk
                    && PobierzTypWezla(wezel) == TypWezlaWydruk.Wydruk
                    && !wezel.NextNode.Equals(wezel.ParentNode)
                    && (presenter.SupervisorMode || !PobierzStandardowaWezla(wezel))
                    && wezel.NextNode != null
                    && PobierzStandardowaWezla(wezel) == PobierzStandardowaWezla(wezel.NextNode);
                if (przesunWydruk)
                {
                    MoveNodeDown();
                    e.Handled = true;
                }
                else
                {
                    // When the print-node test fails, the same rules are checked for a pair of
                    // PodlaczenieZestawuWydrukow nodes. Both paths call MoveNodeDown, which
                    // dispatches on the node type itself.
                    bool przesunZestaw = PobierzTypWezla(wezel.NextNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                        && PobierzTypWezla(wezel) == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                        && !wezel.NextNode.Equals(wezel.ParentNode)
                        && (presenter.SupervisorMode || !PobierzStandardowaWezla(wezel))
                        && wezel.NextNode != null
                        && PobierzStandardowaWezla(wezel) == PobierzStandardowaWezla(wezel.NextNode);
                    if (przesunZestaw)
                    {
                        MoveNodeDown();
                        e.Handled = true;
                    }
                }
            }
            if (ctrl && e.KeyCode == Keys.Up)
            {
                // Mirror of the Ctrl+Down rules, using the previous sibling and MoveNodeUp.
                TreeListNode wezel = treeList.FocusedNode;
                bool przesunWydruk = PobierzTypWezla(wezel.PrevNode) == TypWezlaWydruk.Wydruk
                    && PobierzTypWezla(wezel) == TypWezlaWydruk.Wydruk
                    && !wezel.PrevNode.Equals(wezel.ParentNode)
                    && (presenter.SupervisorMode || !PobierzStandardowaWezla(wezel))
                    && wezel.PrevNode != null
                    && PobierzStandardowaWezla(wezel) == PobierzStandardowaWezla(wezel.PrevNode);
                if (przesunWydruk)
                {
                    MoveNodeUp();
                    e.Handled = true;
                }
                else
                {
                    bool przesunZestaw = PobierzTypWezla(wezel.PrevNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                        && PobierzTypWezla(wezel) == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                        && !wezel.PrevNode.Equals(wezel.ParentNode)
                        && (presenter.SupervisorMode || !PobierzStandardowaWezla(wezel))
                        && wezel.PrevNode != null
                        && PobierzStandardowaWezla(wezel) == PobierzStandardowaWezla(wezel.PrevNode);
                    if (przesunZestaw)
                    {
                        MoveNodeUp();
                        e.Handled = true;
                    }
                }
            }
            // Ctrl with the keypad plus key (Keys.Add) edits the focused Wydruk or
            // PodlaczenieZestawuWydrukow node.
            if (ctrl && e.KeyCode == Keys.Add && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                EditFocusedNode(sender, e);
                e.Handled = true;
            }
            if (ctrl && e.KeyCode == Keys.Add && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                EditFocusedNode(sender, e);
                e.Handled = true;
            }
            // Insert is handled in two chains. With Ctrl held, Wydruk and
            // PodlaczenieZestawuWydrukow nodes go to EditFocusedNode. Without Ctrl, OpenAddEditor
            // runs for those two types only when the node is not standard or supervisor mode is
            // on, and for a Kontekst node at any time. The plain-Insert tests do not check Ctrl,
            // so Ctrl+Insert on a Kontekst node also opens the add editor.
            if (ctrl && e.KeyCode == Keys.Insert
                && (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk || PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk))
            {
                EditFocusedNode(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Insert && (!PobierzStandardowaWezla(treeList.FocusedNode) || presenter.SupervisorMode)
                && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                OpenAddEditor();
                e.Handled = true;
            }
            if (ctrl && e.KeyCode == Keys.Insert && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                EditFocusedNode(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Insert && (!PobierzStandardowaWezla(treeList.FocusedNode) || presenter.SupervisorMode)
                && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                OpenAddEditor();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Insert && PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Kontekst)
            {
                OpenAddEditor();
                e.Handled = true;
            }
            // Ctrl+A restores the standard settings whatever node is focused. Ctrl+Shift+A also
            // matches, because only Ctrl is tested.
            if (ctrl && e.KeyCode == Keys.A)
            {
                OnRestoreStandardClick(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens a modal ListaWydrukowView to connect printouts to the focused node. The
        /// configuration is either the parent form itself or, when the parent form is a
        /// ListaWydrukowView, that list's KonfiguracjaWydrukow_Parent. A result of 1 from
        /// AnulowaniePersnonalizacjiZmianaStruktury aborts before anything is read from the tree.
        /// </summary>
        public void Podlacz(object sender, EventArgs e)
        {
            KonfiguracjaWydrukowView konfiguracja = null;
            if (ParentForm is KonfiguracjaWydrukowView)
                konfiguracja = (KonfiguracjaWydrukowView)ParentForm;
            if (ParentForm is ListaWydrukowView)
                konfiguracja = ((ListaWydrukowView)ParentForm).KonfiguracjaWydrukow_Parent;
            if (konfiguracja != null && konfiguracja.AnulowaniePersnonalizacjiZmianaStruktury() == 1)
                return;

            // The focused node's tag, procedure id and context id are captured before the list
            // view is built; procId and kontId are later handed to the presenter.
            SelectedTag = treeList.FocusedNode.GetValue("tag");
            int procId = PobierzProcIdWezla(treeList.FocusedNode);
            int kontId = PobierzKontIdWezla(treeList.FocusedNode);
            ListaWydrukowView listaWydrukow = new ListaWydrukowView(viewContext, PrintoutsContextArgs, printView);
            listaWydrukow.KonfiguracjaWydrukow_Parent = konfiguracja;
            IList<PodlaczenieZestawuWydrukow> podlaczeniaZestawow = null;
            ZestawWydrukow zestawWydrukow = null;
            // The switch picks the connect mode. Root, Procedura and Kontekst nodes load their
            // node again through a new RepozytoriumWydrukow and keep only its
            // PodlaczeniaZestawowWydrukow list. Set and print nodes resolve a ZestawWydrukow
            // instead. A Wydruk node with no set connection of its own falls back to the parent's
            // tag when that tag is a ZestawWydrukow.
            switch (PobierzTypWezla(treeList.FocusedNode))
            {
                case TypWezlaWydruk.Root:
                    DrzewoWydrukowRoot wezelRoota = new RepozytoriumWydrukow().LadujWezelRoota(false, printoutKind, false);
                    podlaczeniaZestawow = wezelRoota.PodlaczeniaZestawowWydrukow;
                    break;
                case TypWezlaWydruk.Procedura:
                    DrzewoWydrukowProcedura wezelProcedury = new RepozytoriumWydrukow().LadujWezelProcedury((ProcedureId)PobierzProcIdWezla(treeList.FocusedNode), false, printoutKind, false);
                    podlaczeniaZestawow = wezelProcedury.PodlaczeniaZestawowWydrukow;
                    break;
                case TypWezlaWydruk.Kontekst:
                    DrzewoWydrukowKontekst wezelKontekstu = new RepozytoriumWydrukow().LadujWezelKontekstu((ProcedureId)PobierzProcIdWezla(treeList.FocusedNode), PobierzKontIdWezla(treeList.FocusedNode), printoutKind, false);
                    podlaczeniaZestawow = wezelKontekstu.PodlaczeniaZestawowWydrukow;
                    break;
                case TypWezlaWydruk.PodlaczenieZestawuWydrukow:
                    zestawWydrukow = PobierzPodZesWydWezla(treeList.FocusedNode).ZestawWydrukow;
                    break;
                case TypWezlaWydruk.Wydruk:
                    PodlaczenieZestawuWydrukow podZesWyd = PobierzPodZesWydWezla(treeList.FocusedNode);
                    if (podZesWyd == null)
                    {
                        if (treeList.FocusedNode.ParentNode.GetValue("tag") is ZestawWydrukow)
                            zestawWydrukow = treeList.FocusedNode.ParentNode.GetValue("tag") as ZestawWydrukow;
                    }
                    else
                        zestawWydrukow = podZesWyd.ZestawWydrukow;
                    break;
                case TypWezlaWydruk.ZestawWydrukow:
                    zestawWydrukow = PobierzZesWydWezla(treeList.FocusedNode);
                    break;
            }
            // The loaded list serves only as a test: a non-null list selects connecting a set,
            // otherwise a resolved set selects connecting a printout into it. When neither is
            // found, the list is still shown without either presenter call.
            if (podlaczeniaZestawow != null)
                presenter.PodlaczZestawWydrukow(listaWydrukow, procId, kontId);
            else if (zestawWydrukow != null)
                presenter.PodlaczWydruk(listaWydrukow, procId, kontId, zestawWydrukow);
            // The handler is attached before ShowModal, so OnListClosed reloads the tree once the
            // modal list closes.
            listaWydrukow.Closed += OnListClosed;
            viewContext.ViewManager.ShowModal(ParentForm, listaWydrukow);
        }

        private void OnListClosed(Object a, EventArgs b)
        {
            LoadTree();
        }

        /// <summary>
        /// Uses the same configuration guard as Podlacz. The Ctrl test compares ModifierKeys for
        /// equality, so it holds only when Ctrl is the sole modifier. In that case Wydruk,
        /// PodlaczenieZestawuWydrukow and ZestawWydrukow nodes are edited, and other node types get
        /// nothing. Ctrl+Shift or no modifier opens the add editor.
        /// </summary>
        public void Dodaj(object sender, EventArgs e)
        {
            TypWezlaWydruk typWezla = PobierzTypWezla(treeList.FocusedNode);
            KonfiguracjaWydrukowView konfiguracja = null;
            if (ParentForm is KonfiguracjaWydrukowView)
                konfiguracja = (KonfiguracjaWydrukowView)ParentForm;
            if (ParentForm is ListaWydrukowView)
                konfiguracja = ((ListaWydrukowView)ParentForm).KonfiguracjaWydrukow_Parent;
            if (konfiguracja != null && konfiguracja.AnulowaniePersnonalizacjiZmianaStruktury() == 1)
                return;

            if (Control.ModifierKeys == Keys.Control)
            {
                if (typWezla == TypWezlaWydruk.Wydruk || typWezla == TypWezlaWydruk.PodlaczenieZestawuWydrukow || typWezla == TypWezlaWydruk.ZestawWydrukow)
                    EditFocusedNode(sender, e);
            }
            else
                OpenAddEditor();
        }

        /// <summary>
        /// Sets the bar directly rather than through progressBar.Invoke as the expand and collapse
        /// handlers do, so it must be called on the thread that owns progressBar. The position is
        /// reset to 0 each time the bar is shown.
        /// </summary>
        private void ShowProgress()
        {
            progressBar.Visible = true;
            progressBar.Position = 0;
        }

        /// <summary>
        /// Counterpart of ShowProgress, likewise setting the bar without Invoke.
        /// </summary>
        private void HideProgress()
        {
            progressBar.Visible = false;
        }
        #endregion


    }
}
