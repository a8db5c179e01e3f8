// Stands in for the DevExpress layout serializer of the tree list: saves/restores the columns' layout (visibility, order, width, sort) as XML.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    internal static class TreeListLayoutSerializer
    {
        private static XDocument Write(TreeList tree)
        {
            // Only these column properties and the layout version are written and read back in
            // this stub, whereas the DevExpress serializer also stores the other parts of the
            // tree's layout that OptionsLayout selects.
            var cols = new XElement("property", new XAttribute("name", "Columns"));
            foreach (TreeListColumn c in tree.Columns)
                cols.Add(new XElement("column", new XAttribute("Name", c.Name ?? string.Empty), new XAttribute("FieldName", c.FieldName ?? string.Empty),
                    new XAttribute("Visible", c.Visible), new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width),
                    new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex)));
            return new XDocument(new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", "TreeList"),
                new XElement("property", new XAttribute("name", "OptionsLayout.LayoutVersion"), tree.OptionsLayout.LayoutVersion ?? string.Empty), cols));
        }

        private static void Read(TreeList tree, XDocument doc)
        {
            var cols = doc.Root?.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "Columns");
            if (cols == null) return;
            var saved = doc.Root.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "OptionsLayout.LayoutVersion")?.Value ?? string.Empty;
            if (!tree.OnBeforeLoadLayout(saved)) return;
            tree.BeginUpdate();
            tree.BeginSort();
            try
            {
                foreach (var e in cols.Elements("column"))
                {
                    var c = tree.Columns.ColumnByName((string)e.Attribute("Name")) ?? tree.Columns.ColumnByFieldName((string)e.Attribute("FieldName"));
                    if (c == null) continue;
                    c.Width = (int?)e.Attribute("Width") ?? c.Width;
                    c.Visible = (bool?)e.Attribute("Visible") ?? c.Visible;
                    var vi = (int?)e.Attribute("VisibleIndex") ?? -1;
                    if (c.Visible && vi >= 0) c.VisibleIndex = vi;
                    c.SortOrder = (System.Windows.Forms.SortOrder)Enum.Parse(typeof(System.Windows.Forms.SortOrder), (string)e.Attribute("SortOrder") ?? "None");
                    var si = (int?)e.Attribute("SortIndex") ?? -1;
                    if (si >= 0) c.SortIndex = si;
                }
            }
            finally { tree.EndSort(); tree.EndUpdate(); }
            if (saved != (tree.OptionsLayout.LayoutVersion ?? string.Empty)) tree.OnLayoutUpgrade(saved);
        }

        public static void Save(TreeList tree, string file) => Write(tree).Save(file);
        public static void Save(TreeList tree, Stream stream) => Write(tree).Save(stream);
        public static void Restore(TreeList tree, string file) { if (File.Exists(file)) Read(tree, XDocument.Load(file)); }
        public static void Restore(TreeList tree, Stream stream) => Read(tree, XDocument.Load(stream));
    }
}
