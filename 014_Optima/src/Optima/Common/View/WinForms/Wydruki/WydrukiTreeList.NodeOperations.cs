/*
 * Runs the actions of the printout tree, a DevExpress TreeList whose nodes carry ids and tag
 * objects: editing, deleting, disconnecting, searching, refreshing one branch, toggling default
 * flags and hiding or showing empty nodes. Most actions read the focused node's type first and
 * then either open a modal editor prepared by the presenter or call the presenter and rebuild the
 * tree. An edit is blocked from reopening while the isEditOpen2 flag is set. A node is identified
 * across reloads by an int array in the order procedure id, context id, set id, printout id,
 * standard flag (1 or 0). The search settings (SearchText, MatchCase, ExactMatch) are shared by
 * the search window, MatchesSearch and Szukaj.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Logic.Wydruki;
using System.Reflection;
using Optima.Common.View.Presenters;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Properties;


namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {
        #region Edytuj

        /// <summary>
        /// edycja zaznaczonego węzła
        /// </summary>
        private void EditFocusedNode(object sender, EventArgs e)
        {
            // A second call while an editor is already open returns at once, so double clicks or
            // repeated commands cannot stack modal editors.
            if (isEditOpen2)
            {
                return;
            }
            // The flag is set before any editor is built; in this method it is cleared only when
            // ShowModal throws.
            isEditOpen2 = true;

            // Only printout, unconnected printout and set nodes open an editor; any other node
            // type falls through with nothing shown.
            TypWezlaWydruk wezel = PobierzTypWezla(treeList.FocusedNode);
            if (wezel == TypWezlaWydruk.Wydruk)
            {
                IEdycjaWydrukuView f;

                // The editor class depends on printoutKind: Wydruki opens EdycjaWydrukuView, any
                // other kind opens EdycjaFunkcjiView, and both are used through
                // IEdycjaWydrukuView.
                if (printoutKind == RodzajeWydrukow.Wydruki)
                    f = new EdycjaWydrukuView(viewContext, PrintoutsContextArgs, printView);
                else
                    f = new EdycjaFunkcjiView(viewContext, PrintoutsContextArgs, printView);
                
                // The printout is loaded by the node's standard flag and printout id, not taken
                // from the node tag.
                Wydruk w = presenter.LadujZaznaczonyWydruk(PobierzStandardowaWezla(treeList.FocusedNode), GetNodeWydId(treeList.FocusedNode));


                ((IEditView)f).Clone = true;
                // The procedure and context ids stay -1 unless the node belongs to a set
                // connection, which supplies its set and both ids.
                ZestawWydrukow zw = null;
                // With no set connection, a ZestawWydrukow is built from the node's standard flag
                // and set id over a new repository.
                PodlaczenieZestawuWydrukow pzw = PobierzPodZesWydWezla(treeList.FocusedNode);
                int ktr = -1;
                int prc = -1;
                if (pzw != null)
                {
                    zw = pzw.ZestawWydrukow;
                    ktr = pzw.KontID;
                    prc = pzw.ProcID;
                }
                else
                    zw = new ZestawWydrukow(PobierzStandardowaWezla(treeList.FocusedNode), PobierzZesWydIdWezla(treeList.FocusedNode), new RepozytoriumWydrukow());


                // The presenter fills the editor with the printout, the set and the two ids before
                // the Saved and Cancelled handlers are attached.
                presenter.PrzygotowanieDoEdycjiWydruku(w, f, zw, prc, ktr);
                ((ISavableView)f).Saved += SavedFilter.OnSavedAndClosed(new EventHandler(OnAddSaved));

                ((ISavableView)f).Cancelled += new EventHandler(OnEditorCancelled);
                // If ShowModal throws, the flag is cleared before rethrowing so that a later edit
                // can still open.
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (OpForm)f);
                }
                catch
                {
                    isEditOpen2 = false;
                    throw;
                }
            }
            else if (wezel == TypWezlaWydruk.WydrukNiepodlaczony)
            {
                // An unconnected printout opens the same editor as a connected one, but without a
                // set and with -1 for both ids.
                IEdycjaWydrukuView f;

                if(printoutKind == RodzajeWydrukow.Wydruki)
                    f = new EdycjaWydrukuView(viewContext, PrintoutsContextArgs, printView);
                else
                    f = new EdycjaFunkcjiView(viewContext, PrintoutsContextArgs, printView);

                Wydruk w = presenter.LadujZaznaczonyWydruk(PobierzStandardowaWezla(treeList.FocusedNode), GetNodeWydId(treeList.FocusedNode));

                ((IEditView)f).Clone = true;

                // The null set and -1 ids tell the presenter that this printout has no connection
                // context.
                presenter.PrzygotowanieDoEdycjiWydruku(w, f, null, -1, -1);
                ((ISavableView)f).Saved += SavedFilter.OnSavedAndClosed(new EventHandler(OnAddSaved));
                ((ISavableView)f).Cancelled += new EventHandler(OnEditorCancelled);
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (OpForm)f);
                }
                catch
                {
                    isEditOpen2 = false;
                    throw;
                }
            }
            else if (wezel == TypWezlaWydruk.ZestawWydrukow)
            {
                // A set node takes its procedure and context ids from its parent node, not from
                // itself.
                ZestawWydrukow zw = presenter.LadujZaznacoznyZestawWydrukow(PobierzStandardowaWezla(treeList.FocusedNode), PobierzZesWydIdWezla(treeList.FocusedNode));

                EdycjaZestawuWydrukowView f = new EdycjaZestawuWydrukowView(viewContext, printoutKind);
                f.Clone = true;

                presenter.PrzygotowanieDoEdycjiZestawuWydrukow(zw, f, PobierzProcIdWezla(treeList.FocusedNode.ParentNode), PobierzKontIdWezla(treeList.FocusedNode.ParentNode));

                f.Saved += SavedFilter.OnSavedAndClosed(new EventHandler(OnAddSaved));

                f.Cancelled += new EventHandler(OnEditorCancelled);
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, f);
                }
                catch
                {
                    isEditOpen2 = false;
                    throw;
                }
            }
        }


        /// <summary>
        /// Forwards the event with the same sender and arguments to changedHandler.
        /// </summary>
        private void RaiseChanged(object o, EventArgs e)
        {
            changedHandler.Invoke(o, e);
        }
        #endregion Edytuj


        #region Usuń element
        /// <summary>
        /// usuwa wybrany wezeł
        /// </summary>
        public void UsunElement(object sender, EventArgs e)
        {
            // Finds the configuration window, either as the parent form itself or through a
            // ListaWydrukowView parent; when none is found the check is skipped.
            KonfiguracjaWydrukowView f = null;
            if (ParentForm is KonfiguracjaWydrukowView)
                f = (KonfiguracjaWydrukowView)ParentForm;
            if (ParentForm is ListaWydrukowView)
                f = ((ListaWydrukowView)ParentForm).KonfiguracjaWydrukow_Parent;
            if (f != null)
            {
                // A result of 1 from the personalization check cancels the delete before anything
                // is removed.
                if (f.AnulowaniePersnonalizacjiZmianaStruktury() == 1)
                    return; 
            }

            // The parent is kept before the delete so that focus can return to it after LoadTree
            // rebuilds the tree.
            TreeListNode rodzic = treeList.FocusedNode.ParentNode;
            // Both printout node types delete through UsunWydruk, and both set node types delete
            // through UsunZestawWydrukow; every type is checked against the same focused node.
            if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                presenter.UsunWydruk(PobierzStandardowaWezla(treeList.FocusedNode), GetNodeWydId(treeList.FocusedNode));
            }
            if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.ZestawWydrukow)
            {
                presenter.UsunZestawWydrukow(PobierzStandardowaWezla(treeList.FocusedNode), PobierzZesWydIdWezla(treeList.FocusedNode));
            }


            if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.WydrukNiepodlaczony)
            {
                presenter.UsunWydruk(PobierzStandardowaWezla(treeList.FocusedNode), GetNodeWydId(treeList.FocusedNode));
            }
            if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.PodlaczenieZestawuWydrukow)
            {
                presenter.UsunZestawWydrukow(PobierzStandardowaWezla(treeList.FocusedNode), PobierzZesWydIdWezla(treeList.FocusedNode));
            }
            // The whole tree is reloaded after a delete rather than removing the single node.
            LoadTree();
           treeList.SetFocusedNode(rodzic);
        }

        #endregion Usuń element

        #region Szukaj

        /// <summary>
        /// Otworzenie okna wyszukiwania
        /// </summary>
        public void OtworzOknoSzukania(object sender, EventArgs e)
        {


            // The search window is started with the current search settings; ApplySearchParameters
            // receives its result only when it is saved.
            ParametrySzukaniaWydrukowView f = new ParametrySzukaniaWydrukowView(viewContext);
            
            f.Init(SearchText, IncludePrintouts, IncludeContexts, IncludeProcedures, MatchCase, ExactMatch);
            
            f.Saved +=new EventHandler(ApplySearchParameters);
            viewContext.ViewManager.ShowModal(ParentForm, f);
            
            // Focus goes back to the tree after the modal window closes, whether or not a search
            // ran.
            treeList.Focus();

        }

        /// <summary>
        /// szuka dopasowania
        /// </summary>
        private bool MatchesSearch(TreeListNode node)
        {
            // A null node or a hidden node never matches, so nodes hidden by the empty-node filter
            // are skipped during search.
            if (node == null)
                return false;
            if (!node.Visible)
                return false;

            string sprawdzany =

                GetNodeName(node);
            

            // Exact mode compares the whole name, otherwise a substring is enough; case is ignored
            // by lowering both sides. Example: text "fak" and name "Faktura" match without
            // MatchCase ("faktura" contains "fak") but not with it.
            if (ExactMatch)
            {
                //szukanie tylko gdy wszystko pasuje
                if (MatchCase)
                    return sprawdzany == SearchText;
                //szukanie tylko gdy wszystko nie wazne czy male czy duze pasuje
                else
                    return sprawdzany.ToLower() == SearchText.ToLower();
            }
            else
                //szukanie zwracajac uwage na wielkosc liter
                if (MatchCase)
                    return sprawdzany.Contains(SearchText);
                //szukanie niezwracajac uwagi na wielkosci liter
                else
                    return sprawdzany.ToLower().Contains(SearchText.ToLower());
        }

        #region psp

        /// <summary>
        ///poprzedni wezeł nie zawieral mojej nazwy
        ///sprawdz nastepny
        /// </summary>
        private void Szukaj(TreeListNode first,
            TreeListNode poczatekWyszukiwania)
        {
            // Steps one node forward in pre-order and tests it, calling itself for each node that
            // does not match; the node passed in is never tested itself, so the search starts
            // after it.
            try
            {
                //wezel, w ktorym szukam (dla glownego ma byc null)
                if (first == null)
                    first = treeList.Nodes.FirstNode;

                // An empty tree ends the search silently without showing a message.
                if (first == null)
                    return;
                
                string nazwa = GetNodeName(first);


                // The next node is the first child, otherwise the next sibling, otherwise the next
                // sibling of the nearest ancestor that has one.
                TreeListNode next;
                //wez dzieci
                next = first.Nodes.FirstNode;
                //jak brak dzieci to wez nastepny i wtedy jak brak to reszte tak jak nizej
                if (next == null)
                {
                    next = first.NextNode;
                }
                //znajdz pierwszego przodka, ktory ma nastepnego brata
                for (TreeListNode parent = first.ParentNode;
                    next == null && parent != null; next = parent.NextNode, parent = parent.ParentNode) { }

                first = next;



                //nie znaleziono nic
                if (next == null)
                {
                    ReportSearchNotFound(poczatekWyszukiwania);
                    return;
                }




                // Each node that does not match adds one recursive call, so the recursion depth
                // grows with the number of nodes passed over.
                if (!MatchesSearch(first))
                    Szukaj(first, poczatekWyszukiwania);//rekurencja
                else
                {
                    // The first match becomes the focused node and the search stops.
                    treeList.FocusedNode = first;

                }
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException anywhere in the walk is reported as no match found.
                ReportSearchNotFound(poczatekWyszukiwania);
            }

        }

        #endregion psp

        #endregion Szukaj


        #region Odśwież Węzeł

        /// <summary>
        /// odswiezenie całego zaznaczonego węzła
        /// </summary>
        public void OdswiezWezel()
        {
            // Uses the focused node's own ids, so after the refresh focus returns to the same
            // element.
            OdswiezWezel(treeList.FocusedNode, GetFocusedNodeId());
        }

        /// <summary>
        /// przebudowanie struktury łącznie wczytaniem nowych danych
        /// zaznacza odpowiedni zapisany wezeł
        /// </summary>
        public void OdswiezWezel(int[] wezel)        
        {
            // Refreshes the focused node's branch and then focuses the element described by the
            // given id array.
            OdswiezWezel(treeList.FocusedNode, wezel);
        }

        /// <summary>
        /// Removes the node, rebuilds it from freshly loaded data under the same parent, then
        /// restores expansion, focus and scroll position; a null node means the first root node.
        /// </summary>
        public void OdswiezWezel(TreeListNode node, int[] wezel)
        {

            if (node == null)
            {
                node = treeList.Nodes.FirstNode;
            }

            SelectedTag = node.GetValue("tag");
            TypWezlaWydruk typ = PobierzTypWezla(node); //typ wezla

            // All ids are read before the switch, because RemoveNode discards the node they come
            // from.
            int procId = PobierzProcIdWezla(node);
            int kontId = PobierzKontIdWezla(node);
            int zesId = PobierzZesWydIdWezla(node);
            int wydId = GetNodeWydId(node);
            bool std = PobierzStandardowaWezla(node);


            TreeListNode ojciec = node.ParentNode;

            object idRodzica = null;
            if (ojciec != null)
                idRodzica = ojciec.GetValue("id");
            // The parent id defaults to 0 when there is no parent or its id is not an int; it is
            // passed to the Add methods as the new node's parent.
            int IdRodzica = 0;
            if (idRodzica is int)
                IdRodzica = (int)idRodzica;

            TreeListNode nowyFocused = null;
            int odswiezono = 0;

            // The first visible row is saved so the scroll position can be kept if the new focus
            // is still on screen.
            int topVisibleRow = treeList.TopVisibleNodeIndex;
            switch (typ)
            {
                case TypWezlaWydruk.Root:

                    // The root node is refreshed by reloading the whole tree, and focus moves to
                    // the first node.
                    LoadTree();

                    odswiezono = 1;
                    nowyFocused = treeList.Nodes.FirstNode;

                    break;
                case TypWezlaWydruk.Procedura:

                    
                    DrzewoWydrukowProcedura pora = (DrzewoWydrukowProcedura)node.GetValue("tag");


                    RemoveNode(node);
                    
                    // The procedure is reloaded by the ProcID of the old tag before the node is
                    // added back.
                    pora = presenter.LadujWezelProcedury(pora.ProcID); //wczytaj nowe dane

                    odswiezono = AddProcedureNode(pora, IdRodzica);
                        
                    if (PokazujTylkoWypelnione)
                        HideNodeBranch(nowyFocused);
                    SortByName();
                    
                
                    break;
                case TypWezlaWydruk.Kontekst:

                    DrzewoWydrukowKontekst kont = (DrzewoWydrukowKontekst)node.GetValue("tag");




                    // A context is refreshed by reloading its whole procedure and picking the
                    // context with the same KontID; if none matches, the old tag object is added
                    // back.
                    DrzewoWydrukowProcedura prczk = presenter.LadujWezelProcedury((ProcedureId)procId);

                    foreach (DrzewoWydrukowKontekst kontczk in prczk.Konteksty)
                        if (kontczk.KontID == kontId)
                        {
                            kont = kontczk;
                            break;
                        }

                    RemoveNode(node);
                    odswiezono = AddContextNode(kont, IdRodzica, procId);

                    SortByName();
                    
                    break;
                case TypWezlaWydruk.ZestawWydrukow:

                    // The set's order number is read from the old node and copied onto the new
                    // connection so that its position is kept.
                    int lp1 = GetNodeLp(node);
                 
                    ZestawWydrukow zw = presenter.LadujZaznacoznyZestawWydrukow(std, zesId);
                    zw.LadujDaneStartowe();
                    
                    // A fresh set connection is built from the stored procedure and context ids
                    // and the reloaded set, after LadujDaneStartowe loads its data.
                    PodlaczenieZestawuWydrukow pzw = new PodlaczenieZestawuWydrukow(procId, kontId, zw, presenter.Repozytorium,true);
                    pzw.Lp = lp1;
                    RemoveNode(node);
                    odswiezono = AddSetConnectionNode(pzw, IdRodzica);
                    SortByName();
                    
                    break;
                case TypWezlaWydruk.Wydruk:
                    int lp2 = GetNodeLp(node);
                    Wydruk wyd = presenter.LadujZaznaczonyWydruk(std, wydId);

                    // A printout node is rebuilt from its set connection, whose procedure and
                    // context ids place it in the tree, and from its set; the order number is
                    // carried over as for sets.
                    PodlaczenieZestawuWydrukow v3 = PobierzPodZesWydWezla(node);
                   

                    ZestawWydrukow duddw = PobierzZesWydWezla(node);
                    PodlaczenieWydruku prpd = new PodlaczenieWydruku(duddw, wyd, presenter.Repozytorium, true);
                    PodlaczenieWydrukuNaDrzewie pd = new PodlaczenieWydrukuNaDrzewie(prpd, v3, presenter.Repozytorium, v3.ProcID, v3.KontID);
                    prpd.Lp = lp2;


                    RemoveNode(node);
                    odswiezono = AddPrintConnectionNode(pd, v3, IdRodzica);
                    SortByName();
                    
                    break;

            }
            #region zaznaczenie zachowanego wezla
            // Expanded state is applied to the top four levels of nodes only; deeper nodes are not
            // visited.
            if (ZachowajAktualny || biezacyKontekst)
            {
                foreach (TreeListNode k in treeList.Nodes)
                {
                    ApplyExpandedState(k);
                    foreach (TreeListNode l in k.Nodes)
                    {
                        ApplyExpandedState(l);
                        foreach (TreeListNode m in l.Nodes)
                        {
                            ApplyExpandedState(m);
                            foreach (TreeListNode n in m.Nodes)
                            {
                                ApplyExpandedState(n);
                            }
                        }
                    }
                }


            }
            #endregion zaznaczenie zachowanego wezla
            if (odswiezono > 0)
            {
                // The target node is found in nodeTable with a filter built from the id array.
                // Example: {3, 7, -1, -1, 1} gives "procid=3 and kontid=7 and std=True and
                // zesid=-1 and wydid=-1"; when no row matches, focus is left as it is.
                DataRow[] wezly = nodeTable.Select("procid=" + wezel[0].ToString() +
                    " and kontid=" + wezel[1].ToString() +
                    " and std=" + (wezel[4] == 1).ToString() +
                    " and zesid=" + wezel[2].ToString() +
                    " and wydid=" + wezel[3].ToString());
                if (wezly.Length > 0)
                    treeList.FocusedNode = treeList.FindNodeByKeyID(wezly[0]["id"]);
            }

            // If the focused row is above the old top row or past the last visible row, it becomes
            // the top row; otherwise the old top is restored. Example: top 10, 20 visible rows,
            // focused row 35 is past row 29, so the top becomes 35.
            int nodeIndex = treeList.GetVisibleIndexByNode(treeList.FocusedNode);

            // Adjust TopVisibleNodeIndex and refresh
            if (nodeIndex < topVisibleRow)
            {
                treeList.TopVisibleNodeIndex = nodeIndex;
            }
            else
            {
                if (nodeIndex > topVisibleRow + treeList.ViewInfo.VisibleRowCount - 1)
                {
                    treeList.TopVisibleNodeIndex = nodeIndex;
                }
                else
                    treeList.TopVisibleNodeIndex = topVisibleRow;
            }
            treeList.Refresh();
        }

        private int[] GetFocusedNodeId()
        {
            // The order here defines the id array read by OdswiezWezel, ZaznaczWezel and the
            // select helpers; the standard flag is stored as 1 or 0.
            int[] wezel = 
                {
                    PobierzProcIdWezla(treeList.FocusedNode),
                    PobierzKontIdWezla(treeList.FocusedNode),
                    PobierzZesWydIdWezla(treeList.FocusedNode),
                    GetNodeWydId(treeList.FocusedNode),
                    (PobierzStandardowaWezla(treeList.FocusedNode)?1:0)
                };

            return wezel;
        }

        /// <summary>
        /// Searches below the given node for the element described by the id array and focuses it;
        /// if nothing matches, the given node itself is focused.
        /// </summary>
        public void ZaznaczWezel(int[] wezel, TreeListNode node)
        {
            bool std = wezel[4] == 1;

            TypWezlaWydruk typ = PobierzTypWezla(node); //typ wezla

            switch (typ)
            {
                case TypWezlaWydruk.ZestawWydrukow:
                case TypWezlaWydruk.PodlaczenieZestawuWydrukow:
                    if (SelectPrintoutInNode(wezel, std, node)) return;

                    break;
                case TypWezlaWydruk.Kontekst:

                    if (SelectSetInNode(wezel, node, std)) return;

                    break;
                case TypWezlaWydruk.Root:
                case TypWezlaWydruk.Procedura:

                    // A negative set id means the target is a context, which is searched among the
                    // contexts of each procedure child with a matching context id.
                    if (wezel[2] < 0)
                    {
                        foreach (TreeListNode tln in node.Nodes)
                            if (tln.GetValue("tag") is DrzewoWydrukowProcedura)
                            {
                                foreach (TreeListNode tln2 in tln.Nodes)
                                    if (PobierzKontIdWezla(tln2) == wezel[1])
                                    {
                                        treeList.FocusedNode = tln2;
                                        return;
                                    }
                            }
                    }

                    // Sets are matched on both set id and standard flag; a negative printout id
                    // focuses the set itself, otherwise its printouts are searched.
                    foreach (TreeListNode tln2 in node.Nodes)
                        if (PobierzZesWydIdWezla(tln2) == wezel[2] && PobierzStandardowaWezla(tln2) == std)
                        {
                            if (wezel[3] < 0)
                            {
                                treeList.FocusedNode = tln2;
                                return;
                            }

                            if (SelectPrintoutInNode(wezel, std, tln2)) return;
                        }
               
                    break;
            }

            treeList.FocusedNode = node;

        }

        /// <summary>
        /// Returns true once something is focused. A set id of 0 selects the context node itself;
        /// otherwise a set with the same id and standard flag is looked for among its children.
        /// </summary>
        private bool SelectSetInNode(int[] wezel, TreeListNode node, bool std)
        {
            if (wezel[2] == 0)
            {
                treeList.FocusedNode = node;
                return true;
            }

            foreach (TreeListNode tln2 in node.Nodes)
                if (PobierzZesWydIdWezla(tln2) == wezel[2])
                    if (PobierzStandardowaWezla(tln2) == std)
                    {
                        if (wezel[3] < 0)
                        {
                            treeList.FocusedNode = tln2;
                            return true;
                        }

                        if (SelectPrintoutInNode(wezel, std, tln2)) return true;
                    }
            return false;
        }


        /// <summary>
        /// Only direct children are checked, and both the printout id and the standard flag must
        /// match.
        /// </summary>
        private bool SelectPrintoutInNode(int[] wezel, bool std, TreeListNode node)
        {
            foreach (TreeListNode tln3 in node.Nodes)
                if (GetNodeWydId(tln3) == wezel[3])
                    if (PobierzStandardowaWezla(tln3) == std)
                    {
                        treeList.FocusedNode = tln3;
                        return true;
                    }
            return false;
        }

       


        #endregion Odśwież wezeł



        #region Kontrola wyswietlania

        /// <summary>
        /// edycja warunku podłączenia zaznaczonego wydruku lub zestawu
        /// </summary>
        private void EdytujWarunekPodlaczenia()
        {
            // Printout and set nodes each open the condition editor, prepared by the presenter
            // with the node's connection tag; any other node type throws.
            if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.Wydruk)
            {
                WarunekPodlaczeniaWydrukuView f = new WarunekPodlaczeniaWydrukuView(viewContext);
                PodlaczenieWydruku pw = treeList.FocusedNode.GetValue("tag") as PodlaczenieWydruku;
                presenter.Init_WarunekPodlaczeniaWyd(f, pw);
                viewContext.ViewManager.ShowModal(ParentForm, f);
            }
            else if (PobierzTypWezla(treeList.FocusedNode) == TypWezlaWydruk.ZestawWydrukow)
            {
                WarunekPodlaczeniaWydrukuView f = new WarunekPodlaczeniaWydrukuView(viewContext);
                PodlaczenieZestawuWydrukow pzw = treeList.FocusedNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
                presenter.Init_WarunekPodlaczeniaZestWyd(f, pzw);
                viewContext.ViewManager.ShowModal(ParentForm, f);
            }
            else
                throw new InvalidOperationException(Wydruki_Resources.Nie_można_edytować_warunku_podłączenia_dla_tego_węzła);
        }

        /// <summary>
        /// przełącza domyślny wydruk w zestawie
        /// </summary>
        private void ToggleDefaultConnection(object sender, EventArgs e)
        {
            // The same personalization check as for delete runs first and can cancel the change.
            KonfiguracjaWydrukowView f = null;
            if (ParentForm is KonfiguracjaWydrukowView)
                f = (KonfiguracjaWydrukowView)ParentForm;
            if (ParentForm is ListaWydrukowView)
                f = ((ListaWydrukowView)ParentForm).KonfiguracjaWydrukow_Parent;
            if (f != null)
            {
                if (f.AnulowaniePersnonalizacjiZmianaStruktury() == 1)
                    return;
            }

            TypWezlaWydruk typ = PobierzTypWezla(treeList.FocusedNode);
            if (typ == TypWezlaWydruk.Wydruk)
            {
                // Only a printout whose parent is a set connection can be toggled; for any other
                // node the method does nothing.
                PodlaczenieZestawuWydrukow pzw = treeList.FocusedNode.ParentNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
                if (pzw != null)
                {
                    PodlaczenieWydrukuNaDrzewie pd = (PodlaczenieWydrukuNaDrzewie)treeList.FocusedNode.GetValue("tag");
                    bool domyslny = pd.Domyslny;
                    // Clears the flag on every printout in every set under the grandparent node
                    // and then inverts the focused one's saved value, so at most one printout
                    // there is default; toggling the current default leaves none.
                    foreach (TreeListNode zestaw in treeList.FocusedNode.ParentNode.ParentNode.Nodes)
                        foreach (TreeListNode wydruk in zestaw.Nodes)
                        {
                            PodlaczenieWydrukuNaDrzewie inny = wydruk.GetValue("tag") as PodlaczenieWydrukuNaDrzewie;
                            if (inny != null)
                                inny.Domyslny = false;
                        }
                    // Only the tag objects change and the tree is repainted; nothing is sent to
                    // the presenter here.
                    pd.Domyslny = !domyslny;
                    treeList.Refresh();
                }
            }
        }

        /// <summary>
        /// przełącza domyślny wydruk dla operacji
        /// </summary>
        private void ToggleDefaultOperation(object sender, EventArgs e)
        {
            // Works like ToggleDefaultConnection but on the DomyslnyOpe0 flag, and without the
            // personalization check.
            TypWezlaWydruk typ = PobierzTypWezla(treeList.FocusedNode);
            if (typ == TypWezlaWydruk.Wydruk)
            {
                PodlaczenieZestawuWydrukow pzw = treeList.FocusedNode.ParentNode.GetValue("tag") as PodlaczenieZestawuWydrukow;
                if (pzw != null)
                {
                    PodlaczenieWydrukuNaDrzewie pd = (PodlaczenieWydrukuNaDrzewie)treeList.FocusedNode.GetValue("tag");
                    bool domyslny = pd.DomyslnyOpe0;
                    foreach (TreeListNode zestaw in treeList.FocusedNode.ParentNode.ParentNode.Nodes)
                        foreach (TreeListNode wydruk in zestaw.Nodes)
                        {
                            PodlaczenieWydrukuNaDrzewie inny = wydruk.GetValue("tag") as PodlaczenieWydrukuNaDrzewie;
                            if (inny != null)
                                inny.DomyslnyOpe0 = false;
                        }
                    pd.DomyslnyOpe0 = !domyslny;
                    treeList.Refresh();
                }
            }
        }

        public void OdlaczZaznaczony(object sender, EventArgs e)
        {
            KonfiguracjaWydrukowView f = null;
            if (ParentForm is KonfiguracjaWydrukowView)
                f = (KonfiguracjaWydrukowView)ParentForm;
            if (ParentForm is ListaWydrukowView)
                f = ((ListaWydrukowView)ParentForm).KonfiguracjaWydrukow_Parent;
            if (f != null)
            {
                if (f.AnulowaniePersnonalizacjiZmianaStruktury() == 1)
                    return;
            }

            TypWezlaWydruk typ = PobierzTypWezla(treeList.FocusedNode); //typ wezla


            switch (typ)
            {
                case TypWezlaWydruk.Wydruk:
                    // A printout is disconnected by its standard flag, its id and its set; a set
                    // node passes its whole connection. Other node types only reload the tree.
                    PodlaczenieWydruku pw = (PodlaczenieWydruku)treeList.FocusedNode.GetValue("tag");
                    presenter.OdlaczWydruk(pw.Wydruk.Standardowy, pw.Wydruk.ID, pw.Zestaw);
                    break;

                case TypWezlaWydruk.ZestawWydrukow:
                    presenter.OdlaczZestawWydrukow((PodlaczenieZestawuWydrukow)treeList.FocusedNode.GetValue("tag"));
                    break;
            }
            LoadTree();
        }
        #endregion Kontrola wyswietlania   

        #region Pokaż/Ukryj puste wezły

        public void SchowajPusteWezly()
        {
            // In the current-context view only the first root node's branch is filtered, and no
            // progress bar is shown.
            if (biezacyKontekst)
            {
               HideNodeBranch(treeList.Nodes.FirstNode);
               return;
            }
               

            // Progress bar calls go through Invoke so that they run on the bar's UI thread.
            progressBar.Invoke(new MethodInvoker(ShowProgress));

            // Each top-level child adds 100/count to a running total, and the bar moves up one
            // step each time the integer part reaches the next whole number. Example: 200 children
            // add 0.5 each, so the bar moves after every second child.
            double tab =  treeList.Nodes.FirstNode.Nodes.Count;
            double pbIle = 100d / tab;

            double pbNiezaokr = 0;

            double pbAktualny = 0;

            foreach (TreeListNode k in treeList.Nodes.FirstNode.Nodes)
            {
                // Printout children of the first root node are left as they are; every other child
                // has its branch filtered.
                if (PobierzTypWezla(k) != TypWezlaWydruk.Wydruk)
                    HideNodeBranch(k);

                pbNiezaokr += pbIle;
                if ((int)pbNiezaokr == pbAktualny + 1)
                {
                    pbAktualny += 1;
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Position = (int)pbAktualny));
                }
            }
              
            

            progressBar.Invoke(new MethodInvoker(HideProgress));
            
        }

        /// <summary>
        /// chowa dany węzeł i te jego dzieci, które nie mają podrzędnych węzłów i nie są wydrukami
        ///</summary>
        private void HideNodeBranch(TreeListNode node)
        {
            // Hides the node and its direct children, then shows again each child that has
            // children or is a printout, and shows the node too if any child stays visible. Only
            // one level below the node is checked.
            if (node != null)
            {
                node.Visible = false;
                foreach (TreeListNode n in node.Nodes)
                {
                    n.Visible = false;
                    if (n.HasChildren
                        || PobierzTypWezla(n)== TypWezlaWydruk.Wydruk
                        )
                    {
                        n.Visible = true;
                        node.Visible = true;
                    }
                }
            }
            // Focus moves to the first root node when hiding left no node focused.
            if (treeList.FocusedNode == null) 
                treeList.FocusedNode = treeList.Nodes.FirstNode;
        }

        /// <summary>
        /// Pokazuje wszystkie wezly
        /// </summary>
        public void PokazWszystkieWezly()
        {
            // Mirrors SchowajPusteWezly: the current-context view shows only the first root node's
            // branch, otherwise each top-level child is shown with the same progress steps.
            if (biezacyKontekst)
            {
                ShowNodeBranch(treeList.Nodes.FirstNode);
                return;
            }

            progressBar.Invoke(new MethodInvoker(ShowProgressBar));
                
            double tab = treeList.Nodes.FirstNode.Nodes.Count;
            double pbIle = 100d / tab;

            double pbNiezaokr = 0;

            double pbAktualny = 0;

            foreach (TreeListNode k in treeList.Nodes.FirstNode.Nodes)
            {
                ShowNodeBranch(k);

                pbNiezaokr += pbIle;
                if ((int)pbNiezaokr == pbAktualny + 1)
                {
                    pbAktualny += 1;
                    progressBar.Invoke(new MethodInvoker(() => progressBar.Position = (int)pbAktualny));
                }
            }

            progressBar.Invoke(new MethodInvoker(HideProgressBar));

        }

        /// <summary>
        /// Pokazuje dany węzeł i jego dzieci
        /// </summary>
        private void ShowNodeBranch(TreeListNode node)
        {
            // Shows the node and its direct children only; deeper descendants keep their
            // visibility.
            if (node != null)
            {
                node.Visible = true;
                foreach (TreeListNode n in node.Nodes)
                {
                    n.Visible = true;
                }
            }
        }
        #endregion Pokaż/Ukryj puste wezły

        #region wiadomosci

        /// <summary>
        /// wyswietla wiadomosc ze nie znaleziono
        /// </summary>
        private void ReportSearchNotFound(TreeListNode node)
        {
            // Focus returns to the node where the search started, or to the first root node when
            // the search started from the top.
            if (node == null)
                treeList.FocusedNode = treeList.Nodes.FirstNode;
            else
                treeList.FocusedNode = node;


            viewContext.ViewManager.ShowMessage((OptimaMessageId)29193);
        }

        #endregion




    }

}
