/*
 * Parent-control designer for a DevExpress XtraTabControl that accepts only XtraTabPage children,
 * creates two pages for a newly dropped control and offers Add and Remove TabPage smart-tag
 * actions. Mouse clicks reach the control only on page headers while the control or one of its
 * pages is selected, so headers can switch pages. Switching pages selects the new page in the
 * designer, except while a freshly added page is being shown. The grid is suppressed while
 * adornments are painted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace Priteno.Common.View.WinForms.Design.Designers
{
    [System.ComponentModel.Localizable(false)]
    public class OpTabControlDesigner : ParentControlDesigner
    {
        private DesignerActionListCollection actionLists;
        /// <summary>
        /// False only while OnPaintAdornments runs, and DrawGrid combines it with the base value.
        /// </summary>
        private bool drawGrid;
        /// <summary>
        /// Lets OnTabControl_SelectedPageChanged forward page switches to the selection service; it
        /// is cleared only while a new page is being shown.
        /// </summary>
        private bool allowSelect;
        private IDesignerHost designerHost;

        protected XtraTabPage AddPage()
        {
            // The page is added both to TabPages and to the control's Container, which sites it in
            // the design container; its Name is then copied into Text as the caption.
            XtraTabPage result = TabControl.TabPages.Add();
            TabControl.Container.Add(result);
            result.Text = result.Name;
            return result;
        }

        public override bool CanParent(Control control)
        {
            // Any control other than an XtraTabPage is refused as a child.
            return control is XtraTabPage;
        }

        private DesignerActionListCollection InitActionLists()
        {
            var collCommands = new DesignerActionListCollection();
            collCommands.Add(new OpTabControlActionList(this));

            return collCommands;
        }

        protected override void Dispose(bool disposing)
        {
            // Cleared whether or not disposing is true; the event unhook only happens when
            // disposing.
            designerHost = null;
            if (disposing)
            {
                TabControl.SelectedPageChanged -= OnTabControl_SelectedPageChanged;
            }
            base.Dispose(disposing);
        }

        protected override bool GetHitTest(Point point)
        {
            // Returning true passes the click to the control itself, so the first click on an
            // unselected tab control selects it instead.
            if (!IsSelected)
            {
                return false;
            }

            // The designer supplies the point in screen coordinates, and CalcHitInfo needs client
            // coordinates.
            point = TabControl.PointToClient(point);
            XtraTabHitInfo hitInfo = TabControl.CalcHitInfo(point);
            return hitInfo.HitTest == XtraTabHitTest.PageHeader;
        }

        public override void Initialize(IComponent component)
        {
            // Runs before base.Initialize.
            DesignTimeHelper.UpdateDesignTimeLookAndFeel(component);

            base.Initialize(component);
            designerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
            TabControl.SelectedPageChanged += OnTabControl_SelectedPageChanged;
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // A new control starts with two pages, and the first one is selected.
            AddPage();
            AddPage();
            TabControl.SelectedTabPageIndex = 0;
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            try
            {
                drawGrid = false;
                base.OnPaintAdornments(pe);
            }
            finally
            {
                // Restored in finally so the grid comes back even if base painting throws.
                drawGrid = true;
            }
        }

        protected virtual void OnTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Requires a sited page, which rules out pages that are not part of the design
            // container.
            if (allowSelect &&
                SelectionService != null &&
                e.Page != null &&
                e.Page.Site != null)
            {
                SelectionService.SetSelectedComponents(new object[] { e.Page }, SelectionTypes.Click);
            }
        }

        protected internal virtual void OnVerb_AddTabPage(object sender, EventArgs e)
        {
            XtraTabPage result = AddPage();
            // Stops the page switch from moving the designer selection to the new page; finally
            // restores the flag even if the switch throws.
            allowSelect = false;
            try
            {
                TabControl.SelectedTabPage = result;
            }
            finally
            {
                allowSelect = true;
            }
        }

        protected internal virtual void OnVerb_RemoveTabPage(object sender, EventArgs e)
        {
            XtraTabPage page = TabControl.SelectedTabPage;
            // The selected page is disposed; when no page is selected, nothing happens.
            if (page != null)
            {
                page.Dispose();
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on the first read and cached.
                if (actionLists != null)
                    return actionLists;
                else
                {
                    actionLists = InitActionLists();
                    return actionLists;
                }
            }
        }

        protected override bool DrawGrid
        {
            get
            {
                return drawGrid && base.DrawGrid;
            }
        }

        protected bool IsSelected
        {
            get
            {
                if (SelectionService == null)
                {
                    return false;
                }

                // True when the tab control itself is selected, or when the primary selection is a
                // page belonging to this control.
                if (SelectionService.GetComponentSelected(TabControl))
                {
                    return true;
                }

                XtraTabPage page = SelectionService.PrimarySelection as XtraTabPage;
                return (page != null) && (page.TabControl == TabControl);
            }
        }

        protected ISelectionService SelectionService
        {
            get
            {
                // Looked up again on every access, so this can return null.
                return GetService(typeof(ISelectionService)) as ISelectionService;
            }
        }

        public virtual XtraTabControl TabControl
        {
            get { return Control as XtraTabControl; }
        }

        public override IList SnapLines
        {
            get
            {
                IList result = base.SnapLines;
                // Adds a Top snapline at offset 21 with priority Always to the base lines.
                result.Add(new SnapLine(SnapLineType.Top, 21, SnapLinePriority.Always));
                return result;
            }
        }

        #region ActionListClass

        /// <summary>
        /// Smart-tag list whose public methods forward to the designer's verb handlers.
        /// </summary>
        internal class OpTabControlActionList : DesignerActionList
        {
            private OpTabControlDesigner designer;

            public OpTabControlActionList(OpTabControlDesigner designer)
                : base(designer.Component)
            {
                this.designer = designer;
            }

            public void AddTabPage()
            {
                designer.OnVerb_AddTabPage(this, EventArgs.Empty);
            }

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection result = new DesignerActionItemCollection();
                // The method names must match AddTabPage and RemoveTabPage, because
                // DesignerActionMethodItem calls them by name through reflection. The true
                // argument also lists them as designer verbs.
                result.Add(new DesignerActionMethodItem(this, "AddTabPage", "Add TabPage", true));
                result.Add(new DesignerActionMethodItem(this, "RemoveTabPage", "Remove TabPage", true));
                return result;
            }

            public void RemoveTabPage()
            {
                designer.OnVerb_RemoveTabPage(this, EventArgs.Empty);
            }

            protected XtraTabControl GetTabControl()
            {
                return designer.TabControl;
            }
        }
        #endregion

        #region Constructor
        public OpTabControlDesigner()
        {
            // Grid drawing and page-selection forwarding are both on by default.
            drawGrid = true;
            allowSelect = true;
        }
        #endregion
    }
}
