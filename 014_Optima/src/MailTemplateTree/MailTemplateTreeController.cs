/*
 * Shows email templates grouped under procedures in a DevExpress tree bound to a flat DataTable,
 * and handles linking templates to procedures by drag and drop. LoadItems rebuilds the table from
 * EMailTemplatesRepository as a root row, procedure rows and template-link rows, each with a
 * serial id and parentid, then rebinds the tree. Reload saves the focused row's procid, templid
 * and name into the affect fields and then restores focus with SetFocusedNode after rebuilding.
 * The constructor and InitializeTreeList must run before loading. LoadItems must run before
 * SetFocusedTemplate with non-zero IDs, because SetFocusedNode queries treeListDataTable directly.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Wydruki.EMail.Presenters;
using Optima.Common.View.WinForms.Wydruki.EMail;
using System.Data;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace MailTemplateTree
{
    class MailTemplateTreeController
    {
        OpTreeList treeList;
        KonfiguracjaSzablonowMailPresenter presenter;

        /// <summary>
        /// Column supplied by the caller; the constructor binds it to the "itemName" field so it
        /// shows template and procedure names.
        /// </summary>
        OpTreeListColumn itemNameColumn;

        /// <summary>
        /// Tabela, na której jest oparte drzewo
        /// </summary>
        DataTable treeListDataTable;
        /// <summary>
        /// Keyed by the procid/templid pair, so adding a second row with the same pair fails with a
        /// constraint error.
        /// </summary>
        DataTable treeListKeysDataTable;

        /// <summary>
        /// Serial id for the next row, restarted at 1 on every load. Ids are only meaningful within
        /// one load, which is why focus is restored by procid/templid rather than by id.
        /// </summary>
        int nextID;

        /// <summary>
        /// Taken from the printout context; LoadItems uses it to pick the single procedure when
        /// only the selected procedure is shown.
        /// </summary>
        int currentlyAffectedProcID;
        int currentlyAffectedContextID;

        /// <summary>
        /// Drop target recorded during dragging by treeList_CalcNodeDragImageIndex and read by
        /// treeList_DragDrop.
        /// </summary>
        TreeListNode nodeFocusedAtMoment = null;

        /// <summary>
        /// Flaga informująca czy w drzewie ma się znaleźć tylko proces o dokładnie pasującym ProcID,
        /// czy wszystkie.
        /// </summary>
        bool showOnlySelectedProcedure = true;

        /// <summary>
        /// Flaga informująca czy w drzewie mają się wyświetlać procedury, do których nie
        /// są przypięte żadne szablony.
        /// </summary>
        bool showProceduresWithoutTemplates = true;

        // --- Używane do ustawiania focusa drzewa w odpowiednie miejsce ---
        /// <summary>
        /// ID procedury używane do wyznaczenia focusa
        /// </summary>
        int affectProcID = 0;

        /// <summary>
        /// Id szablonu używane do wyznaczenia focusa
        /// </summary>
        int affectTemplID = 0;

        /// <summary>
        /// Nazwa szablonu używana do wyznaczenia focusa
        /// </summary>
        string affectTemplName = "";        

        public MailTemplateTreeController(OpTreeList treeList, KonfiguracjaSzablonowMailPresenter presenter, 
            PrintoutsContextEventArgs printoutContextEventArgs, OpTreeListColumn itemNameColumn)
        {
            this.treeList = treeList;
            this.presenter = presenter;
            this.currentlyAffectedProcID = (int)printoutContextEventArgs.ProcedureID;
            this.currentlyAffectedContextID = printoutContextEventArgs.ContextID;
            this.itemNameColumn = itemNameColumn;
            this.itemNameColumn.FieldName = "itemName";

            // The id and parentid columns let the tree build the hierarchy from the flat table:
            // each row hangs under the row whose id equals its parentid.
            TreeListColumn c = treeList.Columns.Add();
            c.Name = "ID";
            c.FieldName = "id";
            c = treeList.Columns.Add();
            c.Name = "Parent id";
            c.FieldName = "parentid";
            treeList.KeyFieldName = "id";
            treeList.ParentFieldName = "parentid";
            // The node image index is read from each row's icon value.
            treeList.ImageIndexFieldName = "icon";
        }

        /// <summary>
        /// Inicjuje tabelę używaną do tworzenia drzewa.
        /// </summary>
        void initializeDataTable()
        {
            // A new table replaces the old one on every load, so rows from an earlier load are
            // never reused.
            treeListDataTable = new DataTable();
            treeListDataTable.Columns.Add("id", typeof(int));
            treeListDataTable.Columns.Add("parentid", typeof(int));
            treeListDataTable.Columns.Add("icon", typeof(int));
            treeListDataTable.Columns.Add("itemName", typeof(string));
            DataColumn dataColumnProcID = treeListDataTable.Columns.Add("procid", typeof(int));
            DataColumn dataColumnTemplateID = treeListDataTable.Columns.Add("templid", typeof(int));
            treeListDataTable.Columns.Add("itemType", typeof(int));
            treeListDataTable.Columns.Add("isPredefined", typeof(int));
            treeListDataTable.Columns.Add("tag", typeof(object));   // Do przechowywania obiektu węzła, przypisanego wierszowi

            // The root row always gets id 1. Its parentid of 0 matches no row, so it becomes the
            // top-level node.
            nextID = 1;
        }

        /// <summary>
        /// Inicjuje zdarzenia drzewa.
        /// </summary>
        public void InitializeTreeList()
        {
            // Handlers are attached with +=, so calling this method twice would attach each
            // handler twice.
            treeList.BeforeDragNode += new BeforeDragNodeEventHandler(treeList_BeforeDragNode);
            treeList.DragDrop += new System.Windows.Forms.DragEventHandler(treeList_DragDrop);
            treeList.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(treeList_CalcNodeDragImageIndex);
            treeList.SelectItemMenuItem.Visible = false;
            treeList.OptionsBehavior.AllowResetLayout = false;

            // Własne sortowanie węzłów
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn c in treeList.Columns)
                c.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

            treeList.CompareNodeValues += treeList_CompareNodeValues;

            initializeTreeListKeysTable();
        }

        void treeList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // A template cannot be a drop target; only the root or a procedure can accept a
            // dropped template.
            if ((MailTemplateItemType)nodeFocusedAtMoment.GetValue("itemType") == MailTemplateItemType.Template)
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
                return;
            }

            // The root row has procid 0, so dropping onto the root passes procedure 0 to the
            // presenter.
            int targetProcId = (int)nodeFocusedAtMoment.GetValue("procid");

            // The dragged node may be stored in the drag data under either node type, so both are
            // tried.
            TreeListNode node = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
            if (node == null)
                node = (TreeListNode)e.Data.GetData(typeof(OpTreeListNode));
            int sourceProcId = (int)node.GetValue("procid");
            int templateID = (int)node.GetValue("templid");
            try
            {
                // Copy (Ctrl held) adds a link to the target procedure and keeps the existing one.
                // Any other effect moves the link from the source procedure to the target.
                if (e.Effect == System.Windows.Forms.DragDropEffects.Copy) // ctrl
                {
                    presenter.LinkTemplate(new object[] { templateID }, targetProcId);
                }
                else
                {
                    presenter.RelinkTemplate(templateID, sourceProcId, targetProcId);
                }
            }
            catch
            {
                // A failure in the presenter is swallowed and only reported back as no drop
                // effect.
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        void treeList_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            // Template and None rows get image index -1 as drag targets; other rows keep the index
            // the tree calculated.
            MailTemplateItemType type = (MailTemplateItemType)((NodeEventArgs)e).Node.GetValue("itemType");
            if (type == MailTemplateItemType.Template || type == MailTemplateItemType.None)
            {
                e.ImageIndex = -1;
                nodeFocusedAtMoment = null;
            }

            nodeFocusedAtMoment = ((NodeEventArgs)e).Node;
        }

        void treeList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Only template rows can be dragged, so the source in treeList_DragDrop is always a
            // template link with a templid.
            if ((MailTemplateItemType)((NodeEventArgs)e).Node.GetValue("itemType") == MailTemplateItemType.Template)
                e.CanDrag = true;
            else
                e.CanDrag = false;
        }

        /// <summary>
        /// Tworzy tabelę z mapami kluczy dla poszczególnych węzłów rekurencyjnych
        /// </summary>
        private void initializeTreeListKeysTable()
        {
            treeListKeysDataTable = new DataTable();
            DataColumn dataColumnProcID = treeListKeysDataTable.Columns.Add("procid", typeof(int));
            DataColumn dataColumnTemplateID = treeListKeysDataTable.Columns.Add("templid", typeof(int));
            treeListKeysDataTable.Columns.Add("expanded", typeof(bool));
            treeListKeysDataTable.PrimaryKey = new DataColumn[] { dataColumnProcID, dataColumnTemplateID };
        }

        /// <summary>
        /// Ustawia zaznaczony w drzewie wiersz.
        /// </summary>
        /// <param name="procid">Id szczególności</param>
        /// <param name="templid">Id szablonu</param>
        public void SetFocusedTemplate(int procid, int templid)
        {
            affectProcID = procid;
            affectTemplID = templid;
            affectTemplName = "";
            SetFocusedNode();
        }

        [System.ComponentModel.Localizable(false)]
        void treeList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // Item type is compared first, so nodes of different kinds under one parent are
            // grouped by enum order. Only nodes of the same kind are ordered by name, using
            // culture-sensitive string comparison.
            if (e.Node1.Equals(e.Node2))
                e.Result = 0;
            else
            {
                MailTemplateItemType type1 = (MailTemplateItemType)e.Node1.GetValue("itemType");
                MailTemplateItemType type2 = (MailTemplateItemType)e.Node2.GetValue("itemType");
                if (type1 != type2)
                {
                    e.Result = type1.CompareTo(type2);
                }
                else
                {
                    string name1 = (string)e.Node1.GetValue("itemName");
                    string name2 = (string)e.Node2.GetValue("itemName");
                    e.Result = name1.CompareTo(name2);
                }
            }
        }

        /// <summary>
        /// Odświeża drzewo.
        /// </summary>
        public void Reload()
        {
            // The focus has to be captured before LoadItems replaces the table and nodes, and
            // restored afterwards.
            storeCurrentFocusedRow();
            LoadItems(showOnlySelectedProcedure);
            SetFocusedNode();
        }

        /// <summary>
        /// Odświeża drzewo.
        /// </summary>
        /// <param name="showOnlySelectedProcedure">Czy wyświetlić wszystkie wyniki, czy tylko te powiązane z wybraną procedurą</param>
        public void LoadItems(bool showOnlySelectedProcedure)
        {
            // Kept so that Reload and IncludeUnlinkedProcedures rebuild in the same mode.
            this.showOnlySelectedProcedure = showOnlySelectedProcedure;

            initializeDataTable();
            EMailTemplatesRepository repository = new EMailTemplatesRepository(presenter.Template);
            EMailTemplatesTreeRoot rootNode = repository.LoadRootNode(!showOnlySelectedProcedure, true);

            // Always 1 here, because initializeDataTable has just reset nextID.
            int rootID = nextID;

            DataRow rootRow = treeListDataTable.NewRow();
            rootRow["id"] = nextID;
            rootRow["parentid"] = 0;
            rootRow["icon"] = 7;
            rootRow["itemName"] = Optima.Common.View.WinForms.Properties.Analizy_Resources.Procedury;
            rootRow["procid"] = 0;
            rootRow["templid"] = 0;
            rootRow["itemType"] = Optima.Common.View.WinForms.Wydruki.EMail.MailTemplateItemType.Root;
            rootRow["isPredefined"] = 0;
            rootRow["tag"] = rootNode;
            treeListDataTable.Rows.Add(rootRow);
            nextID++;

            // In filtered mode only the procedure from the printout context is loaded, and
            // rootNode.Procedures is not used. Template links hanging directly on the root are
            // added in both modes.
            if (showOnlySelectedProcedure)
            {
                EMailTemplatesTreeProcedure procedureNode = repository.LoadProcedureNode((ProcedureId)currentlyAffectedProcID, true);
                showProcedure(procedureNode, rootID);
            }
            else
            {
                foreach (EMailTemplatesTreeProcedure procedureNode in rootNode.Procedures)
                    showProcedure(procedureNode, rootID);
            }
            foreach (EMailTemplateLink templateNode in rootNode.TemplateLinks)
                showTemplate(templateNode, rootID);

            // Old nodes are cleared before the new table is bound, and everything is expanded
            // afterwards.
            treeList.ClearNodes();
            treeList.DataSource = treeListDataTable;
            treeList.ExpandAll();
        }

        private int showProcedure(EMailTemplatesTreeProcedure procedureNode, int parentSearialID)
        {
            // When unlinked procedures are hidden, an empty procedure adds no row, and the
            // returned value is the next unused id rather than an existing row's id.
            if (!showProceduresWithoutTemplates && procedureNode.TemplateLinks.Count == 0)
                return nextID;

            // The procedure row is added before its templates so its id can serve as their
            // parentid. Example: root 1, first procedure 2, its two templates 3 and 4, next
            // procedure 5.
            int currentSerialID = nextID;

            DataRow procedureRow = treeListDataTable.NewRow();
            procedureRow["id"] = nextID;
            procedureRow["parentid"] = parentSearialID;
            procedureRow["icon"] = 8;
            procedureRow["itemName"] = procedureNode.Name;
            procedureRow["procid"] = (int)procedureNode.ProcID;
            procedureRow["templid"] = 0;
            procedureRow["itemType"] = Optima.Common.View.WinForms.Wydruki.EMail.MailTemplateItemType.Procedure;
            procedureRow["isPredefined"] = 0;
            procedureRow["tag"] = procedureNode;
            treeListDataTable.Rows.Add(procedureRow);
            nextID++;

            foreach (EMailTemplateLink templateNode in procedureNode.TemplateLinks)
                showTemplate(templateNode, currentSerialID);

            return currentSerialID;
        }

        private int showTemplate(EMailTemplateLink templateNode, int parentSerialID)
        {
            int currentSerialID = nextID;

            DataRow templateRow = treeListDataTable.NewRow();
            templateRow["id"] = nextID;
            templateRow["parentid"] = parentSerialID;
            templateRow["icon"] = 9;
            templateRow["itemName"] = templateNode.Template.Name;
            // procid comes from the link, so a template linked to several procedures appears once
            // under each, with a distinct procid/templid pair.
            templateRow["procid"] = templateNode.ProcID;
            templateRow["templid"] = templateNode.Template.ID;
            templateRow["itemType"] = Optima.Common.View.WinForms.Wydruki.EMail.MailTemplateItemType.Template;
            // Stored as an int so IsFocusedPredefined can compare it with 1.
            templateRow["isPredefined"] = (int)templateNode.Template.Predefiniowany;
            templateRow["tag"] = templateNode;
            treeListDataTable.Rows.Add(templateRow);
            nextID++;

            return currentSerialID;
        }

        public MailTemplateItemType GetFocusedItemType()
        {
            TreeListNode node = treeList.FocusedNode;
            if (node == null)
                return MailTemplateItemType.None;

            // The enum is stored in an int column, so the value reads back as int. Anything else,
            // such as DBNull, is treated as None.
            object itemType = node.GetValue("itemType");
            if (itemType is int)
                return (MailTemplateItemType)itemType;
            return MailTemplateItemType.None;
        }

        public int GetFocusedTemplateId()
        {
            TreeListNode node = treeList.FocusedNode;
            if (node == null)
                return 0;

            // Procedure and root rows hold templid 0, so 0 also means that no template is focused.
            object templateID = node.GetValue("templid");
            if (templateID is int)
                return (int)templateID;
            return 0;
        }

        public bool IsFocusedPredefined()
        {
            TreeListNode node = treeList.FocusedNode;
            if (node == null)
                return false;

            object o = node.GetValue("isPredefined");
            return o.ToInt() == 1;
        }

        public int GetFocusedProcedureId()
        { 
            TreeListNode node = treeList.FocusedNode;
            if (node == null)
                return 0;

            object procID = node.GetValue("procid");
            if (procID is int)
                return (int)procID;
            return 0;
        }

        /// <summary>
        /// Changing the value rebuilds the tree and keeps the focus; setting the current value
        /// again does nothing.
        /// </summary>
        public bool IncludeUnlinkedProcedures 
        {
            get
            {
                return showProceduresWithoutTemplates;
            }
            set
            {
                if (showProceduresWithoutTemplates == value)
                    return;

                showProceduresWithoutTemplates = value;
                Reload();
            }
        }

        private void SetFocusedNode()
        {
            // With nothing stored, such as after an empty tree was saved, the first node gets the
            // focus.
            if (affectProcID == 0 && affectTemplID == 0)
            {
                treeList.FocusedNode = treeList.Nodes.FirstNode;
                return;
            }

            // Szukam wierszy z odpowiednimi ID bezpośrednio w tabeli
            DataRow[] rows = treeListDataTable.Select("procid=" + affectProcID.ToString() + " and templid=" + affectTemplID.ToString());
            if (rows.Length > 0)
            {
                treeList.FocusedNode = treeList.FindNodeByKeyID(rows[0]["id"]);
                return;
            }

            // Szukam węzłów procedury
            rows = treeListDataTable.Select("procid=" + affectProcID.ToString());
            if (rows.Length > 0)
            {
                TreeListNode procedureNode = treeList.FindNodeByKeyID(rows[0]["id"]);
                if (affectTemplID == 0)
                {
                    treeList.FocusedNode = procedureNode;
                    return;
                }

                // Szukam podobnego szablonu (o tej samej nazwie, przed nim)
                TreeListNode beforeNode = procedureNode;
                bool foundTemplateNode = false;     // jeżeli nie znajdziemy szablonu o podanej nazwie
                foreach (TreeListNode subnode in procedureNode.Nodes)
                {
                    string name = subnode.GetValue("itemName") as string;
                    object itemType = subnode.GetValue("itemType");
                    if (itemType is int && (MailTemplateItemType)itemType != MailTemplateItemType.Template)
                        continue;

                    if (name != null)
                    {
                        if (affectTemplName.CompareTo(name) >= 0)
                        {
                            beforeNode = subnode;
                            foundTemplateNode = true;
                        }
                        else
                        {
                            if (!foundTemplateNode)
                                beforeNode = subnode;
                            break;
                        }
                    }
                }

                treeList.FocusedNode = beforeNode;
            }
            else
                treeList.FocusedNode = treeList.Nodes.FirstNode;    // Szablonu nie znaleziono, nie widać szczególności, ustawiam focus na pierwszy wiersz
        }

        /// <summary>
        /// Called before every rebuild; it copies the focused row's keys into the affect fields for
        /// SetFocusedNode.
        /// </summary>
        private void storeCurrentFocusedRow()
        {
            if (treeListDataTable == null || treeListDataTable.Rows.Count == 0 || treeList.FocusedNode == null)
            {
                affectProcID = 0;
                affectTemplID = 0;
                affectTemplName = "";
            }
            else
            {
                // procid and templid are overwritten only when they read as int, so otherwise the
                // values from the previous call stay.
                TreeListNode currentRow = treeList.FocusedNode;
                object o = currentRow.GetValue("procid");
                if (o is int)
                    affectProcID = (int)o;
                o = currentRow.GetValue("templid");
                if (o is int)
                    affectTemplID = (int)o;

                if (affectTemplID == 0)
                    affectTemplName = "";

                // The name is taken from whatever row is focused, so for a procedure row it holds
                // the procedure name. SetFocusedNode uses it to choose the nearest template by
                // name when the exact row is gone.
                o = currentRow.GetValue("itemName");
                if (o is string)
                    affectTemplName = (string)o;
            }
        }
    }
}
