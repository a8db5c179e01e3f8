/*
 * Regular state of the tree list handler with three extensions. It supplies the project's context
 * menus through the UseCustomPopupMenu event of OpTreeListBase, using the same logic as
 * OpEditingState. It switches to incremental search on typing keys. It falls back to a footer
 * tooltip when the base has none.
 */
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Localization;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezentuje stan treelisty dopuszczający wyświetlanie menu TreeList, obsługuje wyszukiwanie występujące gdy są wyświetlone węzły grupy. - współpracuje z klasą OpTreeListBase
    /// </summary>
    public class OpRegularState : TreeListHandler.RegularState
    {
        public OpRegularState(TreeListHandler handler) : base(handler)
        {
            // TreeList is the cast property below and is not type-checked here, so the handler's
            // tree list must be an OpTreeListBase.
            TreeList.UseCustomPopupMenu += TreeList_UseCustomPopupMenu;
        }

        protected virtual void TreeList_UseCustomPopupMenu(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            // Later matches overwrite menu: a footer item beats a column header, which beats the
            // node area. When nothing matches, e.Menu ends up null.
            DevExpress.XtraTreeList.Menu.TreeListMenu menu = null;
            DevExpress.XtraTreeList.TreeListHitTest ht = e.HitInfo?.HitTest;
            if (ht != null)
            {
                if (IsHitTestNodeArea(ht.HitInfoType) || ht.HitInfoType == HitInfoType.FooterCell || ht.HitInfoType == HitInfoType.Grid) //Optima - teraz menu treelisty jest widoczne tez w obszarze Grid ktory wystepuje gdy nie ma zadnych wezlów
                {
                    menu = new OpTreeListNodeMenu(base.TreeList);
                    menu.Init(ht.Node);
                }
                if (TreeList.OptionsMenu.EnableColumnMenu)
                {
                    if (ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.ColumnButton)
                    {
                        menu = new OpTreeListColumnMenu(base.TreeList);
                        menu.Init(ht.ColumnInfo.Column);
                    }
                }
                if (TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
                {
                    menu = new OpTreeListFooterMenu(base.TreeList);
                    menu.Init(ht);
                }
                e.Menu = menu;
            }
        }

        protected override void KeyDownCore(KeyEventArgs e)
        {
            base.KeyDownCore(e);
            // After base handling, this switches to IncrementalSearch only when there is a focused
            // searchable column and a typing key. Typing keys are letters alone or with Alt or
            // Ctrl+Alt, top-row or numpad digits, the Oem1..OemBackslash range, or any key whose
            // only modifier is Shift. The ranges compare the whole KeyData including modifier
            // bits. So Ctrl+A (0x20041) falls outside both A..Z (0x41..0x5A) and the Alt range
            // (0x40041..0x4005A) and does not start a search. Shift+A passes through the Shift
            // test.
            if (TreeList.FocusedColumn != null && TreeList.CanIncrementalSearch(TreeList.FocusedColumn) && 
                    ((e.KeyData >= Keys.A && e.KeyData <= Keys.Z) || 
                     (e.KeyData >= (Keys.Alt | Keys.A) && e.KeyData <= (Keys.Alt | Keys.Z)) || 
                     (e.KeyData >= (Keys.Control | Keys.Alt | Keys.A) && e.KeyData <= (Keys.Control | Keys.Alt | Keys.Z)) || 
                     (e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9) || 
                     ((e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9) || 
                      (e.KeyData >= Keys.Oem1 && e.KeyData <= Keys.OemBackslash)) || e.Modifiers == Keys.Shift))
            {
                base.SetState(TreeListState.IncrementalSearch);
            }
        }

        #region ToolTip
        public override DevExpress.Utils.ToolTipControlInfo GetObjectTipInfo(Point point)
        {
            DevExpress.Utils.ToolTipControlInfo info = base.GetObjectTipInfo(point);
            // Only when the base supplies no tooltip does a hit on a footer cell or footer panel
            // get the footer tooltip text from resources.
            if (info == null)
            {
                TreeListHitTest hitTest = base.GetHitTest(point);
                if (hitTest != null && (hitTest.HitInfoType == HitInfoType.FooterCell || hitTest.HitInfoType == HitInfoType.FooterPanel))
                {
                    info = new DevExpress.Utils.ToolTipControlInfo("FooterInfo", ViewResources.OpTreeListResources.FooterToolTip);
                }
            }
            return info;
        }
        #endregion


        /// <summary>
        /// Hides the base TreeList with a cast, which is null when the control is not an
        /// OpTreeListBase.
        /// </summary>
        protected OpTreeListBase TreeList => base.TreeList as OpTreeListBase;
    }
}
