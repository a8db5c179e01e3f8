// Stands in for DevExpress.XtraTab.Buttons: the custom buttons a tab header (or a tabbed layout group) shows.
using System.Collections;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab.Buttons
{
    public partial class CustomHeaderButton : EditorButton
    {
        public CustomHeaderButton() { }
        public CustomHeaderButton(ButtonPredefines kind) : base(kind) { }
        public CustomHeaderButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, EditorButtonImageOptions imageOptions, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip)
            : base(kind, caption, width, enabled, visible, false, imageOptions?.Location ?? DevExpress.XtraEditors.ImageLocation.Default, imageOptions?.Image)
        {
            if (imageOptions != null) ImageOptions.Assign(imageOptions);
            if (appearance != null) Appearance.Assign(appearance);
            ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
    }

    public partial class CustomHeaderButtonCollection : CollectionBase
    {
        public CustomHeaderButton this[int index] => (CustomHeaderButton)List[index];
        public int Add(CustomHeaderButton button) => List.Add(button);
        public void AddRange(CustomHeaderButton[] buttons) { foreach (var b in buttons) Add(b); }
    }
}
