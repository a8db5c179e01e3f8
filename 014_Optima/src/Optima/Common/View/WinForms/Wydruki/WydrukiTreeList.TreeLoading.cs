/*
 * Builds the printout tree shown in treeList by filling nodeTable, a flat DataTable in which every
 * row carries its own id and its parent's id, and then binding that table as the control's data
 * source. LoadTree picks one of three layouts: the whole procedure tree, a single procedure in the
 * current context, or a list mode with three fixed groups of sets and unattached printouts. Each
 * Add*Node method appends one row, takes the next value of the shared nextNodeId counter and
 * returns the id that its children use as their parent. The default-printout fields must be filled
 * before AddSetConnectionNode runs, because it compares every print connection against them. After
 * binding, expanded states are read from or recorded in expandedStates, keyed by the five id
 * columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {
        #region METODY

        /// <summary>
        /// Updates an already bound node in place after its connection changed. The name cell is
        /// addressed by the column caption and the tag by its field name, so no new row is built.
        /// The two invalidations force a repaint of the changed text.
        /// </summary>
        private void RefreshPrintNode(TreeListNode node, PodlaczenieWydruku connection)
        {
            node.SetValue(nameColumn.Caption, connection.Wydruk.Nazwa);
            node.SetValue("tag", connection);
            treeList.Invalidate();
            treeList.InvalidateCell(node, nameColumn);
        }

        /// <summary>
        /// Usun wezel
        /// </summary>
        /// <param name="node">Gałąź drzewa w kontrolce</param>
        private void RemoveNode(TreeListNode node)
        {
            treeList.DeleteNode(node);
        }

        private void LoadPrintRoot()
        {
            // Loads the full root (argument true) into the field that LoadTree reads right after
            // StartOpenWait. The current-context branch of LoadTree passes false instead.
            printTreeRoot = presenter.LadujWezelRoota(true);
        }

        #region Properties
        /// <summary>
        /// When true, AddSetConnectionNode skips every set connection marked Standardowy, so only
        /// user sets and their printouts appear. The value is kept in the isLoadingTree field.
        /// </summary>
        public bool ShowOnlyUserPrintouts
        {
            get { return isLoadingTree; }
            set { isLoadingTree = value; }
        }
        #endregion

        /// <summary>
        /// Tworzy cale drzewo wydruków
        /// </summary>
        public void LoadTree()
        {
            // Runs first, because every Add*Node call below writes its rows into nodeTable.
            CreateNodeTable();

            // Three layouts are built here: the full procedure tree, only the current procedure
            // (biezacyKontekst), or list mode, which ignores procedures and groups sets and
            // printouts instead.
            if (!presenter.TrybLista)
            {
                if (!biezacyKontekst)
                {
                    // LoadPrintRoot fills printTreeRoot. The lines below read it immediately, so
                    // they rely on the load having finished by the time StartOpenWait returns.
                    presenter.Context.LogManager.StartOpenWait(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ładowanie_danych, new Action(LoadPrintRoot));

                    int count = printTreeRoot.Procedury.Count;
                    // The root takes the current counter value, and its children refer to it
                    // through parentid. Root rows use parentid 0. procid and kontid of 0, together
                    // with zesid and wydid of -1, mark a node tied to no set or printout.
                    int rootId = nextNodeId;
                    DataRow row;

                    //Procedura
                    row = nodeTable.NewRow();
                    row["id"] = nextNodeId;
                    row["parentid"] = 0;
                    row["icon"] = 7;
                    row["name"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Procedury;
                    row["Wydruki"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Procedury;
                    row["procid"] = 0;
                    row["kontid"] = 0;
                    row["std"] = true;
                    row["zesid"] = -1;
                    row["wydid"] = -1;
                    row["typ"] = (int)TypWezlaWydruk.Root;
                    row["tag"] = printTreeRoot;
                    nodeTable.Rows.Add(row);
                    nextNodeId++;

                    // Invoke runs each progress bar update on the thread that owns the control.
                    progressBar.Invoke(new System.Windows.Forms.MethodInvoker(ResetProgressBar));
                    // The bar moves in whole-percent steps. jump is the share of one procedure,
                    // and the position is pushed only when its integer part passes the last pushed
                    // value. For 200 procedures jump is 0.5, so every second procedure moves the
                    // bar by one, and it reaches 100 at the end.
                    double jump = 100.0 / count;
                    double position = 0;
                    double precPosition = 0;
                    foreach (DrzewoWydrukowProcedura proc in printTreeRoot.Procedury)
                    {
                        AddProcedureNode(proc, rootId);
                        position += jump;

                        if ((int)position == (int)precPosition + 1)
                        {
                            precPosition++;
                            // Control.Invoke waits for the delegate to finish, so the lambda reads
                            // precPosition just after it was incremented.
                            progressBar.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                            {
                                progressBar.Position = (int)precPosition;
                            }));
                        }
                    }

                    // Default printout ids for the root level (procedure 0, context 0) are loaded
                    // only when the root has set connections; otherwise all six default fields are
                    // zeroed. Wydruki maps to RegularnyWydruk and any other kind to
                    // FunkcjaDodatkowa. These fields must be set before the loop below, because
                    // AddSetConnectionNode compares every print connection against them.
                    if (printTreeRoot.PodlaczeniaZestawowWydrukow.Count > 0)
                    {
                        // Po dodaniu wszystkich startowych wydruków rootowych Pobierz domyslne wydruki
                        presenter.Repozytorium.PobierzIDDomyslnegoWydruku(0, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultStandard, out defaultSetId, out defaultPrintId);
                        // The second lookup fills the Ope0 defaults. They are kept separately and
                        // become the second default flag passed to PodlaczenieWydrukuNaDrzewie.
                        presenter.Repozytorium.PobierzIDDomyslnegoWydrukuOpe0(0, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultOperatorStandard, out defaultOperatorSetId, out defaultOperatorPrintId);
                    }
                    else
                    {
                        defaultStandard = false;
                        defaultSetId = 0;
                        defaultPrintId = 0;

                        defaultOperatorStandard = false;
                        defaultOperatorSetId = 0;
                        defaultOperatorPrintId = 0;
                    }

                    // Root-level sets are added after all procedures, so their rows follow the
                    // procedure rows in nodeTable. Display order is set later by SortByName.
                    foreach (PodlaczenieZestawuWydrukow zestawWydrukowStart in printTreeRoot.PodlaczeniaZestawowWydrukow)
                    {
                        AddSetConnectionNode(zestawWydrukowStart, rootId);
                    }

                    // Binding happens only after all rows exist, so the control builds its nodes
                    // from the finished table.
                    treeList.ClearNodes();
                    treeList.DataSource = nodeTable;
                }
                else
                {
                    // Current-context mode loads the root without the full procedure list
                    // (argument false) and adds only the procedure procedureId under it.
                    DrzewoWydrukowRoot wezelRoota = presenter.LadujWezelRoota(false);
                    int rootId = nextNodeId;

                    DataRow row;

                    //Procedura
                    row = nodeTable.NewRow();
                    row["id"] = nextNodeId;
                    row["parentid"] = 0;
                    row["icon"] = 7;
                    row["name"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Procedury;
                    row["Wydruki"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Drzewo_Wydrukow_Poziom_Procedury;
                    row["procid"] = 0;
                    row["kontid"] = 0;
                    row["std"] = true;
                    row["zesid"] = -1;
                    row["wydid"] = -1;
                    row["typ"] = (int)TypWezlaWydruk.Root;
                    row["tag"] = wezelRoota;
                    nodeTable.Rows.Add(row);
                    nextNodeId++;

                    // Only one procedure branch is built here, so this branch uses no progress
                    // bar.
                    DrzewoWydrukowProcedura proc = presenter.LadujWezelProcedury(procedureId);
                    AddProcedureNode(proc, rootId);

                    // Po dodaniu wszystkich startowych wydruków rootowych Pobierz domyslne wydruki
                    if (wezelRoota.PodlaczeniaZestawowWydrukow.Count > 0)
                    {
                        presenter.Repozytorium.PobierzIDDomyslnegoWydruku(0, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultStandard, out defaultSetId, out defaultPrintId);
                        presenter.Repozytorium.PobierzIDDomyslnegoWydrukuOpe0(0, 0, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultOperatorStandard, out defaultOperatorSetId, out defaultOperatorPrintId);
                    }
                    else
                    {
                        defaultStandard = false;
                        defaultSetId = 0;
                        defaultPrintId = 0;

                        defaultOperatorStandard = false;
                        defaultOperatorSetId = 0;
                        defaultOperatorPrintId = 0;
                    }

                    // Same root-level set handling as in the full tree, but driven by wezelRoota.
                    foreach (PodlaczenieZestawuWydrukow zestawWydrukowStart in wezelRoota.PodlaczeniaZestawowWydrukow)
                    {
                        AddSetConnectionNode(zestawWydrukowStart, rootId);
                    }

                    treeList.ClearNodes();
                    treeList.DataSource = nodeTable;
                }
                // Once loading ends, the bar is hidden and the status label cleared, then the
                // nodes are sorted by name.
                this.progressBar.Visible = false;
                this.statusLabel.Invoke(new System.Windows.Forms.MethodInvoker(HideStatusLabel));
                SortByName();

                // Applied after sorting, on the already bound tree, and only when
                // PokazujTylkoWypelnione is set.
                if (PokazujTylkoWypelnione) SchowajPusteWezly();
            }
            else
            {
                // List mode has no procedure or context, so all six default fields are zeroed. The
                // sets here go through AddPrintSetNode, which does not read these fields.
                defaultStandard = false;
                defaultSetId = 0;
                defaultPrintId = 0;

                defaultOperatorStandard = false;
                defaultOperatorSetId = 0;
                defaultOperatorPrintId = 0;

                //Lista zestawów
                int rootId = nextNodeId;
                DataRow row;
                row = nodeTable.NewRow();
                row["id"] = nextNodeId;
                row["parentid"] = 0;
                row["icon"] = 7;
                row["name"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_zestawów_wydruków;
                row["Wydruki"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_zestawów_wydruków;
                row["procid"] = 0;
                row["kontid"] = 0;
                row["std"] = true;
                row["zesid"] = -1;
                row["wydid"] = -1;
                row["typ"] = (int)TypWezlaWydruk.ListaZestawWydrukow;
                row["tag"] = DBNull.Value;
                nodeTable.Rows.Add(row);
                nextNodeId++;

                List<ZestawWydrukow> wykonczStarty = presenter.LadujListaZestawow();

                int count = wykonczStarty.Count;
                // Uses the same whole-percent stepping as the tree branch, except that the bar is
                // advanced before each set is added.
                double jump = 100.0 / count;
                double position = 0;
                double precPosition = 0;
                progressBar.Invoke(new System.Windows.Forms.MethodInvoker(StartProgressBar));
                foreach (ZestawWydrukow zestaw in wykonczStarty)
                {
                    position += jump;
                    if ((int)position == (int)precPosition + 1)
                    {
                        precPosition++;
                        progressBar.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            progressBar.Position = (int)precPosition;
                        }));
                    }

                    AddPrintSetNode(zestaw, rootId);
                }
                progressBar.Invoke(new System.Windows.Forms.MethodInvoker(StopProgressBar));

                //Zestawy niepodłączone do jakiegokolwiek wywołania
                rootId = nextNodeId;
                row = nodeTable.NewRow();
                row["id"] = nextNodeId;
                row["parentid"] = 0;
                row["icon"] = 7;
                row["name"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_zestawów_wydruków_niepodłączonych_do_jakiegokolwiek_wywołania;
                row["Wydruki"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_zestawów_wydruków_niepodłączonych_do_jakiegokolwiek_wywołania;
                row["procid"] = 0;
                row["kontid"] = 0;
                row["std"] = true;
                row["zesid"] = -1;
                row["wydid"] = -1;
                row["typ"] = (int)TypWezlaWydruk.ListaZestawWydrukow;
                row["tag"] = DBNull.Value;
                nodeTable.Rows.Add(row);
                nextNodeId++;

                // The second group holds sets that are not attached anywhere. They are built by
                // the same AddPrintSetNode.
                List<ZestawWydrukow> listaNiepodlaczonychZW = presenter.LadujListaNiepodlaczoneZW();

                foreach (ZestawWydrukow zestaw in listaNiepodlaczonychZW)
                {
                    AddPrintSetNode(zestaw, rootId);
                }

                //Lista wydruków
                rootId = nextNodeId;
                row = nodeTable.NewRow();
                row["id"] = nextNodeId;
                row["parentid"] = 0;
                row["icon"] = 7;
                row["name"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_niepodłączonych_wydruków;
                row["Wydruki"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Lista_niepodłączonych_wydruków;
                row["procid"] = 0;
                row["kontid"] = 0;
                row["std"] = true;
                row["zesid"] = -1;
                row["wydid"] = -1;
                row["typ"] = (int)TypWezlaWydruk.ListaWydrukNiepodlaczony;
                row["tag"] = DBNull.Value;
                nodeTable.Rows.Add(row);
                nextNodeId++;
                List<Wydruk> wydruki = presenter.LadujListaNiepodlaczoneW();
                foreach (Wydruk wydruk in wydruki)
                {
                    AddPrintNode(wydruk, rootId);
                }
                treeList.ClearNodes();
                treeList.DataSource = nodeTable;
            }

            // Only the first root is expanded fully. Other roots keep their state unless
            // ApplyExpandedState changes them below.
            if (treeList.Nodes.Count > 0) treeList.Nodes[0].ExpandAll();

            // Walks only the top four levels of nodes; nodes below the fourth level are not
            // visited.
            if (ZachowajAktualny || biezacyKontekst)
            {
                foreach (TreeListNode wezel1 in treeList.Nodes)
                {
                    ApplyExpandedState(wezel1);

                    foreach (TreeListNode wezel2 in wezel1.Nodes)
                    {
                        ApplyExpandedState(wezel2);

                        foreach (TreeListNode wezel3 in wezel2.Nodes)
                        {
                            ApplyExpandedState(wezel3);

                            foreach (TreeListNode wezel4 in wezel3.Nodes)
                            {
                                ApplyExpandedState(wezel4);
                            }
                        }
                    }
                }
            }
        }

        private void SortByName()
        {
            // BeginSort and EndSort wrap the change so the tree re-sorts once, after the ascending
            // order is set on nameColumn.
            treeList.BeginSort();

            nameColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;

            treeList.EndSort();
        }

        /// <summary>
        /// Poziom 4 - Dodaj Wydruk
        /// </summary>
        /// <param name="wydruk">Wydruk</param>
        /// <param name="parentN">ID węzła nadrzędnego</param>
        /// <returns>ID wydruku do dalszej pracy</returns> 
        private int AddPrintNode(Wydruk wydruk, int parentN)
        {
            // The icon index follows the printout type, and any type not listed keeps 0.
            // ProcedureIcon and ContextIcon are reused for the two additional-function types.
            int icon = 0;
            switch (wydruk.Typ)
            {
                case TypWydruku.Crystal:
                    icon = 1;
                    break;
                case TypWydruku.XML:
                    icon = 2;
                    break;
                case TypWydruku.GenRap:
                    icon = 3;
                    break;
                case TypWydruku.FunkcjaDodatkowaXML:
                    icon = ProcedureIcon;
                    break;
                case TypWydruku.FunkcjaDodatkowaSkrypt:
                    icon = ContextIcon;
                    break;
                case TypWydruku.sPrint:
                    icon = 5;
                    break;
                case TypWydruku.Deklaracje:
                    icon = 6;
                    break;
            }

            // Unattached printouts carry -1 in procid, kontid and zesid, so only wydid and std
            // identify them.
            DataRow row = nodeTable.NewRow();
            row["id"] = nextNodeId;
            row["parentid"] = parentN;
            row["icon"] = icon;
            row["name"] = wydruk.Nazwa;
            row["Wydruki"] = wydruk.Nazwa;
            row["procid"] = -1;
            row["kontid"] = -1;
            row["std"] = wydruk.Standardowy;
            row["zesid"] = -1;
            row["wydid"] = wydruk.ID;
            row["typ"] = (int)TypWezlaWydruk.WydrukNiepodlaczony;
            row["tag"] = wydruk;
            nodeTable.Rows.Add(row);

            // Returns the id just assigned: with nextNodeId at 5 the row gets id 5, the counter
            // moves to 6 and 5 is returned.
            nextNodeId++;
            return nextNodeId - 1;
        }

        /// <summary>
        /// Poziom 4 - Dodaj Wydruk
        /// </summary>
        /// <param name="podlWyd">wydruk</param>
        /// <param name="podlZes">Zestaw w ktorym sie znajduje wydruk</param>
        /// <param name="parentN">ID węzła nadrzędnego</param>
        /// <returns>ID wydruku do dalszej pracy</returns>
        private int AddPrintConnectionNode(PodlaczenieWydruku podlWyd, PodlaczenieZestawuWydrukow podlZes, int parentN)
        {
            
            // jeżeli nie admin, to nie pokazuj wydruków nie przypisanych do operatora
            if (!presenter.Context.LoginData.IsAdmin)
            {
                int ileWpisow;
                // The printout id, its standard flag as 1 or 0, and the logged-in operator are
                // bound as SqlParameters.
                const string query = "SELECT COUNT(*) FROM cdn.WdrZakazyDoWydrukow WHERE WdZW_Standardowy = @Standardowy AND WdZW_WdrID = @WdrID AND WdZW_OpeID = @OpeID";
                ileWpisow = presenter.Context.Data.SqlUtils.GetSqlInt(query, true,
                    new SqlParameter("@Standardowy", podlWyd.Wydruk.Standardowy ? 1 : 0),
                    new SqlParameter("@WdrID", podlWyd.Wydruk.ID),
                    new SqlParameter("@OpeID", presenter.Context.LoginData.OperatorId));
                // A count above zero means the table holds a row for this printout and operator.
                // The printout is then left out: no row is added, the counter does not move and
                // parentN is returned instead of a new id.
                if (ileWpisow > 0) return parentN;
            }
            
            #region ikonki
            // Same type-to-icon mapping as in AddPrintNode.
            int icona = 0;
            switch (podlWyd.Wydruk.Typ)
            {
                case TypWydruku.Crystal:
                    icona = 1;
                    break;
                case TypWydruku.XML:
                    icona = 2;
                    break;
                case TypWydruku.GenRap:
                    icona = 3;
                    break;
                case TypWydruku.FunkcjaDodatkowaXML:
                    icona = ProcedureIcon;
                    break;
                case TypWydruku.FunkcjaDodatkowaSkrypt:
                    icona = ContextIcon;
                    break;
                case TypWydruku.sPrint:
                    icona = 5;
                    break;
                case TypWydruku.Deklaracje:
                    icona = 6;
                    break;
            }
            #endregion

            DataRow row = nodeTable.NewRow();
            row["id"] = nextNodeId;
            row["parentid"] = parentN;
            row["icon"] = icona;
            row["name"] = podlWyd.Wydruk.Nazwa;
            row["Wydruki"] = podlWyd.Wydruk.Nazwa;

            // podlZes is null when the printout sits under a plain set in list mode. procid and
            // kontid then get -1, and the automatic-print lookup below is not made.
            if (podlZes != null)
            {
                row["procid"] = podlZes.ProcID;
                row["kontid"] = podlZes.KontID;
            }
            else
            {
                row["procid"] = -1;
                row["kontid"] = -1;
            }
            row["std"] = podlWyd.Wydruk.Standardowy;
            // zesid comes from the connection's own set, not from podlZes, so it is filled even
            // when podlZes is null.
            row["zesid"] = podlWyd.Zestaw.ID;
            row["wydid"] = podlWyd.Wydruk.ID;
            row["typ"] = (int)TypWezlaWydruk.Wydruk;
            row["tag"] = podlWyd;
            // The three auto flags start as false, so every row has a value, including rows that
            // skip the lookup below.
            row["autoNaStarcie"] = false;
            row["autoPrzedZapisem"] = false;
            row["autoPoZapisie"] = false;
            // Automatic prints are looked up only for additional functions in sets attached to the
            // current procedure.
            if (podlZes != null && podlZes.ProcID == (long)procedureId && podlWyd.Wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa)
            {
                bool naStarcie = false;
                bool przedZapisem = false;
                bool poZapisie = false;
                // Each row of cdn.WdrAuto for this procedure, printout id and standard flag names
                // one action. The loop sets the matching flag; a duplicate action just sets the
                // same flag again.
                DataTable DtAutoWydruki = presenter.Context.Data.SqlUtils.GetSqlDataTable(string.Format("SELECT WdA_Akcja FROM cdn.WdrAuto WHERE WdA_ProcID = {0} AND WdA_Standardowy = {1} AND WdA_WdrID = {2}", (int)procedureId, podlWyd.Wydruk.Standardowy ? 1 : 0, podlWyd.Wydruk.ID), true);
                foreach (DataRow drAutoWydruk in DtAutoWydruki.Rows)
                {
                    if (Convert.ToInt32(drAutoWydruk["WdA_Akcja"]) == (int)WydrukAutoAkcja.Start) naStarcie = true;
                    if (Convert.ToInt32(drAutoWydruk["WdA_Akcja"]) == (int)WydrukAutoAkcja.PrzedZapisem) przedZapisem = true;
                    if (Convert.ToInt32(drAutoWydruk["WdA_Akcja"]) == (int)WydrukAutoAkcja.PoZapisie) poZapisie = true;
                }
                row["autoNaStarcie"] = naStarcie;
                row["autoPrzedZapisem"] = przedZapisem;
                row["autoPoZapisie"] = poZapisie;
                // Only the display column Wydruki gets a suffix; name keeps the bare printout
                // name. Each of the seven non-empty flag combinations has its own resource text,
                // and no suffix is added when no action was found. For example, start plus
                // after-save selects na_starcie_po_zapisie.
                if (naStarcie && przedZapisem && poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.na_starcie_przed_zapisem_po_zapisie;
                }
                else if (naStarcie && przedZapisem && !poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.na_starcie_przed_zapisem;
                }
                else if (naStarcie && !przedZapisem && poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.na_starcie_po_zapisie;
                }
                else if (!naStarcie && przedZapisem && poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.przed_zapisem_po_zapisie;
                }
                else if (naStarcie && !przedZapisem && !poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.na_starcie;
                }
                else if (!naStarcie && przedZapisem && !poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.przed_zapisem;
                }
                else if (!naStarcie && !przedZapisem && poZapisie)
                {
                    row["Wydruki"] += " " + Wydruki_Resources.po_zapisie;
                }
            }

            nodeTable.Rows.Add(row);
            nextNodeId++;
            return nextNodeId - 1;
        }

        /// <summary>
        /// Poziom 3 - Dodaj Zestaw wydruków
        /// </summary>
        /// <param name="podlZW">zestaw wydruków</param>
        /// <param name="parentN">ID węzła nadrzędnego</param>
        /// <returns>ID wydruku do dalszej pracy</returns>
        private int AddSetConnectionNode(PodlaczenieZestawuWydrukow podlZW, int parentN)
        {
            // Standard sets are skipped when only user printouts are requested. Returning parentN
            // means none of the set's printouts are added either.
            if (ShowOnlyUserPrintouts && podlZW.Standardowy) return parentN;

            //przeskocz wezly zestawu wydruków jeśli operator nie jest przypisany
            if (!presenter.Context.LoginData.IsAdmin)
            {
                int ileWpisow;
                const string query = "SELECT COUNT(*) FROM cdn.WdrZakazyDoZestawow WHERE WdZZ_Standardowy = @Standardowy AND WdZZ_WdZID = @WdZID AND WdZZ_OpeID = @OpeID";

                ileWpisow = presenter.Context.Data.SqlUtils.GetSqlInt(query, true,
                    new SqlParameter("@Standardowy", podlZW.ZestawWydrukow.Standardowy ? 1 : 0),
                    new SqlParameter("@WdZID", podlZW.ZestawWydrukow.ID),
                    new SqlParameter("@OpeID", presenter.Context.LoginData.OperatorId));
                // Same per-operator check as for printouts, against cdn.WdrZakazyDoZestawow. A
                // matching row hides the set together with all its printouts.
                if (ileWpisow > 0) return parentN;
            }

            // This set's id becomes the parent of every printout row added in the loop below.
            int thisParentN = nextNodeId;

            DataRow row = nodeTable.NewRow();
            row["id"] = nextNodeId;
            row["parentid"] = parentN;
            row["icon"] = 9; //Zestaw Wydrukow
            row["name"] = podlZW.ZestawWydrukow.Nazwa;
            row["Wydruki"] = podlZW.ZestawWydrukow.Nazwa;
            row["procid"] = podlZW.ProcID;
            row["kontid"] = podlZW.KontID;
            row["std"] = podlZW.ZestawWydrukow.Standardowy;
            row["zesid"] = podlZW.ZestawWydrukow.ID;
            row["wydid"] = -1;
            row["typ"] = (int)TypWezlaWydruk.PodlaczenieZestawuWydrukow;
            row["tag"] = podlZW;
            nodeTable.Rows.Add(row);
            nextNodeId++;

            foreach (PodlaczenieWydruku podlWyd in podlZW.ZestawWydrukow.PodlaczeniaWydrukow)
            {
                bool domyslnyDlaOperacji = false;
                bool domyslnyDlaOperacjiOpe0 = false;
                // A printout counts as default only when its printout id, set id and standard flag
                // all match the fields loaded by the caller. With zeroed defaults, a match needs
                // ids of 0 and a non-standard connection.
                if (defaultPrintId == podlWyd.Wydruk.ID && defaultSetId == podlWyd.Zestaw.ID && defaultStandard == podlWyd.Standardowy)
                    domyslnyDlaOperacji = true;
                if (defaultOperatorPrintId == podlWyd.Wydruk.ID && defaultOperatorSetId == podlWyd.Zestaw.ID && defaultOperatorStandard == podlWyd.Standardowy)
                    domyslnyDlaOperacjiOpe0 = true;

                // The wrapper carries the repository, procedure, context and both default flags.
                // It is passed on as the PodlaczenieWydruku that the printout row stores in its
                // tag.
                PodlaczenieWydrukuNaDrzewie podlWydDrzewo = new PodlaczenieWydrukuNaDrzewie(podlWyd, podlZW, presenter.Repozytorium, podlZW.ProcID, podlZW.KontID, domyslnyDlaOperacji, domyslnyDlaOperacjiOpe0);
                

                AddPrintConnectionNode(podlWydDrzewo, podlZW, thisParentN);
            }

            return thisParentN;
        }

        /// <summary>
        /// Nodes of type Wydruk or WydrukNiepodlaczony, and both list group types, keep their
        /// current state. All other nodes are looked up by their five id values.
        /// </summary>
        private void ApplyExpandedState(TreeListNode node)
        {
            if (ZachowajAktualny || biezacyKontekst)
            {
                switch (PobierzTypWezla(node))
                {
                    case TypWezlaWydruk.Wydruk:
                    case TypWezlaWydruk.WydrukNiepodlaczony:
                    case TypWezlaWydruk.ListaZestawWydrukow:
                    case TypWezlaWydruk.ListaWydrukNiepodlaczony:
                        return;
                }

                // The key order must match the column order of expandedStates. Rows.Find searches
                // by the table's primary key, and the new row below is filled by position.
                object[] key = new object[]{node.GetValue("procid"), node.GetValue("kontid"), node.GetValue("std"), node.GetValue("zesid"), node.GetValue("wydid")};

                // Without a saved-state table nothing is changed.
                if (expandedStates != null)
                {
                    DataRow row = expandedStates.Rows.Find(key);
                    if (row != null)
                    {
                        node.Expanded = (bool)row["expanded"];
                    }
                    else
                    {
                        // A node not seen before is opened and recorded, so the next lookup finds
                        // a saved state for it.
                        node.Expanded = true;

                        DataRow newRow = expandedStates.Rows.Add(new Object[] { key[0], key[1], key[2], key[3], key[4], node.Expanded });
                    }
                }
            }
        }

        /// <summary>
        /// Works the other way from ApplyExpandedState. For each saved entry it searches nodeTable
        /// with a filter built from the five stored values, takes the first matching row and sets
        /// the expanded state of the bound node with that id. Entries with no matching row or node
        /// are skipped.
        /// </summary>
        private void RestoreExpandedNodes()
        {
            foreach (DataRow wpis in expandedStates.Rows)
            {
                // The values are joined into the Select filter as text. std holds a bool and is
                // written as True or False, which DataTable expressions accept.
                DataRow[] rowy = nodeTable.Select("procid=" + wpis[0].ToString() + " and kontid=" + wpis[1].ToString() + " and std=" + wpis[2].ToString() + " and zesid=" + wpis[3].ToString() + " and wydid=" + wpis[4].ToString());
                if (rowy.Length != 0)
                {
                    TreeListNode wezel = treeList.FindNodeByKeyID(rowy[0]["id"]);

                    if (wezel != null) wezel.Expanded = (bool)wpis["expanded"];
                }
            }
        }

        /// <summary>
        /// Poziom 3 - Dodaj ZestawWydrukow
        /// </summary>
        /// <param name="zestaw">Zestaw wydruków</param>
        /// <param name="parentN">ID węzła nadrzędnego</param>
        /// <returns>ID wydruku do dalszej pracy</returns>
        private int AddPrintSetNode(ZestawWydrukow zestaw, int parentN)
        {
            // Sets under the list-mode groups have no procedure or context, so both get -1, and
            // their std column is always true.
            int thisParentN = nextNodeId;

            DataRow row = nodeTable.NewRow();
            row["id"] = nextNodeId;
            row["parentid"] = parentN;
            row["icon"] = 9; //Zestaw Wydrukow
            row["name"] = zestaw.Nazwa;
            row["Wydruki"] = zestaw.Nazwa;
            row["procid"] = -1;
            row["kontid"] = -1;
            row["std"] = true;
            row["zesid"] = zestaw.ID;
            row["wydid"] = -1;
            row["typ"] = (int)TypWezlaWydruk.ZestawWydrukow;
            row["tag"] = zestaw;
            nodeTable.Rows.Add(row);
            nextNodeId++;

            foreach (PodlaczenieWydruku podlaczenieWydrukuWZestawie in zestaw.PodlaczeniaWydrukow)
            {
                // Printouts are added with podlZes null, which skips the automatic-print lookup in
                // AddPrintConnectionNode.
                AddPrintConnectionNode(podlaczenieWydrukuWZestawie, null, thisParentN);
            }

            return thisParentN;
        }

        /// <summary>
        /// Poziom 2 - Dodaj Kontekst
        /// </summary>
        /// <param name="kontekst">Kontekst</param>
        /// <param name="parentN">ID węzła nadrzędnego</param>
        /// <returns>ID wydruku do dalszej pracy</returns>
        private int AddContextNode(DrzewoWydrukowKontekst kontekst, int parentN, int procID)
        {
            // The context node's id becomes the parent of its sets. procid comes from the caller's
            // argument, while the default lookup below uses kontekst.ProcID.
            int thisParentN = nextNodeId;

            DataRow row = nodeTable.NewRow();
            row["id"] = nextNodeId;
            row["parentid"] = parentN;
            row["icon"] = 0;
            row["name"] = kontekst.Nazwa;
            row["Wydruki"] = kontekst.Nazwa;
            row["procid"] = procID;
            row["kontid"] = kontekst.KontID;
            row["std"] = true;
            row["zesid"] = -1;
            row["wydid"] = -1;
            row["typ"] = (int)TypWezlaWydruk.Kontekst;
            row["tag"] = kontekst;
            nodeTable.Rows.Add(row);
            nextNodeId++;

            // Works like the root level, but the defaults are loaded for this context's procedure
            // and context ids. They overwrite the shared default fields, so they apply to the sets
            // added right below and stay in place until the next context or root load replaces
            // them.
            if(kontekst.PodlaczeniaZestawowWydrukow.Count > 0)
            {
                // Po dodaniu wszystkich startowych wydruków rootowych Pobierz domyslne wydruki
                presenter.Repozytorium.PobierzIDDomyslnegoWydruku(kontekst.ProcID, kontekst.KontID, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultStandard, out defaultSetId, out defaultPrintId);
                presenter.Repozytorium.PobierzIDDomyslnegoWydrukuOpe0(kontekst.ProcID, kontekst.KontID, printoutKind == RodzajeWydrukow.Wydruki ? RodzajWydruku.RegularnyWydruk : RodzajWydruku.FunkcjaDodatkowa, out defaultOperatorStandard, out defaultOperatorSetId, out defaultOperatorPrintId);
               
            }
            else
            {
                defaultStandard = false;
                defaultSetId = 0;
                defaultPrintId = 0;

                defaultOperatorStandard = false;
                defaultOperatorSetId = 0;
                defaultOperatorPrintId = 0;
            }

            foreach (PodlaczenieZestawuWydrukow zestawWydrukowJednegoKontekstu in kontekst.PodlaczeniaZestawowWydrukow)
            {
                AddSetConnectionNode(zestawWydrukowJednegoKontekstu, thisParentN);
            }

            return thisParentN;
        }
        #endregion
    }
}
