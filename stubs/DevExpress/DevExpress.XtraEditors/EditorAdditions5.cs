// Stands in for a few more DevExpress.XtraEditors members the screens call: a repository item printed as a brick (its display
// text in a text brick), the editor buttons' default button.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>The brick a printed cell of this editor is: its display text, aligned and bordered as the cell asks.</summary>
        public virtual VisualBrick GetBrick(PrintCellHelperInfo info)
        {
            var sides = (info.PrintHorzLines ? BorderSide.Top | BorderSide.Bottom : BorderSide.None) | (info.PrintVertLines ? BorderSide.Left | BorderSide.Right : BorderSide.None);
            var appearance = info.Appearance;
            var brick = new TextBrick(sides, sides == BorderSide.None ? 0 : 1, info.LineColor, appearance?.GetBackColor() ?? Color.Transparent, appearance?.GetForeColor() ?? Color.Black)
            {
                Text = info.DisplayText,
                Value = info.EditValue,
                Rect = info.Rectangle,
            };
            var align = appearance != null && appearance.TextOptions.HAlignment != HorzAlignment.Default ? appearance.TextOptions.HAlignment : info.DefaultAlignment;
            brick.Style.StringFormat = brick.Style.StringFormat.ChangeAlignment(align == HorzAlignment.Far ? StringAlignment.Far : align == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near);
            if (appearance != null) brick.Style.Font = appearance.GetFont();
            return brick;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButtonCollection
    {
        /// <summary>Adds the editor's standard (combo) button.</summary>
        public EditorButton CreateDefaultButton()
        {
            var button = new EditorButton(ButtonPredefines.Combo);
            Add(button);
            return button;
        }
    }
}
