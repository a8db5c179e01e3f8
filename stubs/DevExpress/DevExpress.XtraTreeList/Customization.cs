// Stands in for the tree list's column customization form (a form listing the hidden columns).
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;

namespace DevExpress.XtraTreeList
{
    public class TreeListCustomizationForm : Form
    {
        public TreeListCustomizationForm(TreeList treeList, TreeListHandler handler)
        {
            TreeList = treeList;
            Handler = handler;
            Text = "Customization";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ListBox = CreateCustomizationListBox();
            Controls.Add(ListBox);
        }
        /// <summary>The list of hidden columns the form shows.</summary>
        public DevExpress.XtraEditors.Customization.CustomizationListBoxBase ListBox { get; }
        protected virtual DevExpress.XtraEditors.Customization.CustomizationListBoxBase CreateCustomizationListBox() => new TreeListCustomizationListBox(this);
        public TreeList TreeList { get; }
        public TreeListHandler Handler { get; }
    }

    /// <summary>The hidden columns of a tree (a list box; shows a hint when empty).</summary>
    public class TreeListCustomizationListBox : DevExpress.XtraEditors.Customization.CustomizationListBoxBase
    {
        public TreeListCustomizationListBox(TreeListCustomizationForm form)
        {
            Form = form;
            foreach (TreeListColumn c in form.TreeList.Columns.Cast<TreeListColumn>().Where(c => !c.Visible && c.OptionsColumn.ShowInCustomizationForm)) Items.Add(c);
            if (Items.Count == 0) Items.Add(GetHintCaptionForEmptyList());
        }
        public TreeListCustomizationForm Form { get; }
        protected virtual string GetHintCaptionForEmptyList() => string.Empty;
    }
}
