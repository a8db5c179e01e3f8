/*
 * The default tree list state. It supplies the custom node, column and footer context menus, and
 * switches to the incremental search state when a typing key is pressed on a column that allows
 * it. It also adds a footer tooltip when the base provides none. The TreeList property hides the
 * base one and is expected to be an OpTreeListBase.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using static DevExpress.XtraTreeList.Handler.TreeListHandler;
using DevExpress.XtraTreeList.Menu;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States;

public class OpRegularState : RegularState
{
    public OpRegularState(TreeListHandler handler)
        : base(handler)
    {
        TreeList.UseCustomPopupMenu += new EventHandler<PopupMenuShowingEventArgs>(TreeList_UseCustomPopupMenu);
    }

    /// <summary>
    /// The last matching hit kind wins: footer over column over node. A non-null hit test with no
    /// match sets e.Menu to null.
    /// </summary>
    protected virtual void TreeList_UseCustomPopupMenu(object sender, PopupMenuShowingEventArgs e)
    {
        TreeListMenu treeListMenu = null;

        var ht = e.HitInfo?.HitTest;
        if (ht != null)
        {
            if (base.IsHitTestNodeArea(ht.HitInfoType) || ht.HitInfoType == HitInfoType.EditButton || ht.HitInfoType == HitInfoType.NodeImage)
            {
                treeListMenu = new OpTreeListNodeMenu(base.TreeList);
                treeListMenu.Init(ht.Node);
            }
            if (this.TreeList.OptionsMenu.EnableColumnMenu)
            {
                if (ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.ColumnEdge)
                {
                    treeListMenu = new OpTreeListColumnMenu(base.TreeList);
                    treeListMenu.Init(ht.ColumnInfo.Column);
                }
            }

            if (this.TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
            {
                treeListMenu = new OpTreeListFooterMenu(base.TreeList);
                treeListMenu.Init(ht);
            }

            e.Menu = treeListMenu;
        }
    }

    /// <summary>
    /// The base key handling runs first. Only then is the key checked to see whether it should
    /// start a search. The check needs a focused column that CanIncrementalSearch accepts.
    /// </summary>
    protected override void KeyDownCore(KeyEventArgs e)
    {
        base.KeyDownCore(e);

        if (TreeList.FocusedColumn != null && TreeList.CanIncrementalSearch(TreeList.FocusedColumn))
        {
            // Accepted keys are A to Z (alone, with Alt, or with Control and Alt), top-row and
            // numpad digits, and the OEM range from OemSemicolon to OemBackslash. Any key whose
            // only modifier is Shift is also accepted; for example, Shift+A passes through the
            // last clause.
            if (
                (e.KeyData >= Keys.A && e.KeyData <= Keys.Z)
                || (e.KeyData >= (Keys.A | Keys.Alt) && e.KeyData <= (Keys.Z | Keys.Alt))
                || (e.KeyData >= (Keys.A | Keys.Control | Keys.Alt) && e.KeyData <= (Keys.Z | Keys.Control | Keys.Alt))
                || (e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9)
                || (e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9)
                || (e.KeyData >= Keys.OemSemicolon && e.KeyData <= Keys.OemBackslash)
                || (e.Modifiers == Keys.Shift))
            {
                base.SetState(TreeListState.IncrementalSearch);
            }
        }
    }

    /// <summary>
    /// A footer tooltip is added only when the base returns no tip. It is shown for the Footer or
    /// FooterButton hit types and uses the fixed id "FooterInfo" with text from
    /// OpTreeListResources.
    /// </summary>
    public override ToolTipControlInfo GetObjectTipInfo(Point point)
    {
        ToolTipControlInfo info = base.GetObjectTipInfo(point);

        if (info == null)
        {
            var ht = GetHitTest(point);
            if (ht != null)
            {
                if (ht.HitInfoType == HitInfoType.Footer || ht.HitInfoType == HitInfoType.FooterButton)
                    info = new ToolTipControlInfo("FooterInfo", OpTreeListResources.FooterToolTip);
            }
        }
        return info;
    }

    protected OpTreeListBase TreeList
    {
        get { return base.TreeList as OpTreeListBase; }
    }
}
