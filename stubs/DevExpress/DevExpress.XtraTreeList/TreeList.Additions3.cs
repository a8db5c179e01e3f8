// Stands in for more DevExpress.XtraTreeList members the screens use: node validation when the focus leaves a changed node
// (ValidateNode, InvalidNodeException) and the tree as a printable component (column captions, then one line per visible node).
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>A node failed ValidateNode; ExceptionMode tells what happens (Ignore lets the focus move on).</summary>
    public class InvalidNodeExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidNodeExceptionEventArgs(TreeListNode node, string errorText, Exception exception) : base(errorText, exception) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void InvalidNodeExceptionEventHandler(object sender, InvalidNodeExceptionEventArgs e);

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public partial class TreeList : IPrintable
    {
        private static readonly object invalidNodeException = new object();
        public event InvalidNodeExceptionEventHandler InvalidNodeException { add => Events.AddHandler(invalidNodeException, value); remove => Events.RemoveHandler(invalidNodeException, value); }

        protected virtual void RaiseInvalidNodeException(InvalidNodeExceptionEventArgs ex)
        {
            (Events[invalidNodeException] as InvalidNodeExceptionEventHandler)?.Invoke(this, ex);
            if (ex.ExceptionMode == ExceptionMode.DisplayError)
                System.Windows.Forms.MessageBox.Show(FindForm(), ex.ErrorText, string.IsNullOrEmpty(ex.WindowCaption) ? Text : ex.WindowCaption,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            else if (ex.ExceptionMode == ExceptionMode.ThrowException) throw ex.Exception ?? new InvalidOperationException(ex.ErrorText);
        }

        private static readonly object validatingEditor = new object();
        public event BaseContainerValidateEditorEventHandler ValidatingEditor { add => Events.AddHandler(validatingEditor, value); remove => Events.RemoveHandler(validatingEditor, value); }
        protected virtual void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) => (Events[validatingEditor] as BaseContainerValidateEditorEventHandler)?.Invoke(this, e);

        /// <summary>Text edited in a node: ValidatingEditor checks it, then it becomes the node's value in the focused column.</summary>
        internal bool PostEditedText(TreeListNode node, string text)
        {
            var column = FocusedColumn ?? VisibleColumns.FirstOrDefault();
            if (node == null || column == null) return false;
            var e = new BaseContainerValidateEditorEventArgs(text);
            RaiseValidatingEditor(e);
            if (!e.Valid)
            {
                var ex = new InvalidValueExceptionEventArgs(e.ErrorText, new InvalidOperationException(e.ErrorText), e.Value);
                RaiseInvalidValueException(ex);
                return false;
            }
            SetNodeValue(node, column, e.Value);
            SetFocusedNodeModified(true);
            return true;
        }

        /// <summary>Runs ValidateNode for a node; false keeps the focus on it.</summary>
        protected bool ValidateNodeCore(TreeListNode node)
        {
            var e = new ValidateNodeEventArgs(node);
            RaiseValidateNode(e);
            if (e.Valid) return true;
            var ex = new InvalidNodeExceptionEventArgs(node, e.ErrorText, new InvalidOperationException(e.ErrorText));
            RaiseInvalidNodeException(ex);
            return ex.ExceptionMode == ExceptionMode.Ignore;
        }

        private static bool IsShown(TreeListNode n)
        {
            if (!n.Visible) return false;
            for (var p = n.ParentNode; p != null; p = p.ParentNode) if (!p.Visible || !p.Expanded) return false;
            return true;
        }

        /// <summary>Prints the tree: the header area holds the visible columns' captions, the detail area a line per visible node.</summary>
        void IBasePrintable.CreateArea(string areaName, IBrickGraphics graph)
        {
            var columns = VisibleColumns;
            if (columns.Count == 0 || !(graph is BrickGraphics g)) return;
            // Every column gets the same share of the page width whatever its Width, and all text
            // is drawn black inside full borders; DevExpress's TreeList prints columns at their
            // own widths with its print appearances.
            float width = Math.Max(1f, g.ClientPageSize.Width) / columns.Count, y = 0;
            if (areaName == "DetailHeader")
            {
                float h = columns.Max(c => g.MeasureString(c.GetCaption(), (int)width).Height);
                for (int i = 0; i < columns.Count; i++) g.DrawString(columns[i].GetCaption(), Color.Black, new RectangleF(i * width, 0, width, h), BorderSide.All);
            }
            else if (areaName == "Detail")
            {
                foreach (var node in GetNodeList().Where(IsShown))
                {
                    // Nesting shows only as two spaces per level before the first column's text;
                    // no tree lines, node images, check boxes, previews or footers are printed,
                    // though DevExpress's TreeList printing can add them.
                    var texts = columns.Select(c => new string(' ', 2 * node.Level * (c == columns[0] ? 1 : 0)) + node.GetDisplayText(c)).ToList();
                    float h = texts.Max(t => g.MeasureString(t, (int)width).Height);
                    for (int i = 0; i < columns.Count; i++) g.DrawString(texts[i], Color.Black, new RectangleF(i * width, y, width, h), BorderSide.All);
                    y += h;
                }
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private static readonly object topVisibleNodeIndexChanged = new object(), layoutUpdated = new object();
        /// <summary>The first node shown changed (the tree was scrolled).</summary>
        public event EventHandler TopVisibleNodeIndexChanged { add => Events.AddHandler(topVisibleNodeIndexChanged, value); remove => Events.RemoveHandler(topVisibleNodeIndexChanged, value); }
        /// <summary>The nodes were laid out again.</summary>
        public event EventHandler LayoutUpdated { add => Events.AddHandler(layoutUpdated, value); remove => Events.RemoveHandler(layoutUpdated, value); }
        internal void OnHostTopVisibleNodeIndexChanged() => (Events[topVisibleNodeIndexChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
        internal void OnHostLayoutUpdated() => (Events[layoutUpdated] as EventHandler)?.Invoke(this, EventArgs.Empty);
        /// <summary>The first node shown.</summary>
        [System.ComponentModel.Browsable(false)] public TreeListNode TopVisibleNode => GetNodeByVisibleIndex(TopVisibleNodeIndex);
    }
}
