// Stands in for the DevExpress layout serializer of grid views: saves/restores the columns' layout (visibility, order, width, sort, group) as XML.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    internal static class ViewLayoutSerializer
    {
        /// <summary>
        /// The layout written holds only each column's width, visibility, visible index, sort and
        /// group settings, plus the filter string, the layout version and a scale factor.
        /// DevExpress can also store appearances and other view options in a layout when
        /// OptionsLayout asks for them; this stub never writes them.
        /// </summary>
        private static XDocument Write(BaseView view)
        {
            var root = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", "View"),
                new XElement("property", new XAttribute("name", "OptionsLayout.LayoutVersion"), view.OptionsLayout.LayoutVersion ?? string.Empty),
                new XElement("property", new XAttribute("name", "ScaleFactor"), CurrentScale().ToString(System.Globalization.CultureInfo.InvariantCulture)));
            if (view is ColumnView cv)
            {
                var cols = new XElement("property", new XAttribute("name", "Columns"));
                foreach (GridColumn c in cv.Columns)
                    cols.Add(new XElement("column",
                        new XAttribute("Name", c.Name ?? string.Empty), new XAttribute("FieldName", c.FieldName ?? string.Empty),
                        new XAttribute("Visible", c.Visible), new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width),
                        new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex), new XAttribute("GroupIndex", c.GroupIndex)));
                root.Add(cols);
                root.Add(new XElement("property", new XAttribute("name", "ActiveFilterString"), cv.ActiveFilterString));
            }
            return new XDocument(root);
        }

        private static void Read(BaseView view, XDocument doc)
        {
            var root = doc.Root;
            if (root == null) return;
            var version = root.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "OptionsLayout.LayoutVersion")?.Value ?? string.Empty;
            var allow = new LayoutAllowEventArgs(version);
            if (view.OptionsLayout is DevExpress.Utils.OptionsLayoutGrid grid
                && float.TryParse(root.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "ScaleFactor")?.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var saved) && saved > 0)
            {
                float ratio = saved / CurrentScale();
                grid.LayoutScaleFactor = ratio == 1f ? (System.Drawing.SizeF?)null : new System.Drawing.SizeF(ratio, ratio);
            }
            if (version != (view.OptionsLayout.LayoutVersion ?? string.Empty)) view.OnBeforeLoadLayout(allow);
            if (!allow.Allow) return;
            if (!(view is ColumnView cv)) return;
            var cols = root.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "Columns");
            cv.BeginUpdate();
            try
            {
                if (cols != null)
                {
                    cv.SortInfo.BeginUpdate();
                    try
                    {
                        cv.SortInfo.Clear();
                        var sorted = new System.Collections.Generic.List<Tuple<int, GridColumnSortInfo>>();
                        foreach (var e in cols.Elements("column"))
                        {
                            var name = (string)e.Attribute("Name");
                            var field = (string)e.Attribute("FieldName");
                            var c = cv.Columns.ColumnByName(name) ?? cv.Columns.ColumnByFieldName(field);
                            if (c == null) continue;
                            c.Width = (int?)e.Attribute("Width") ?? c.Width;
                            c.Visible = (bool?)e.Attribute("Visible") ?? c.Visible;
                            var vi = (int?)e.Attribute("VisibleIndex") ?? -1;
                            if (c.Visible && vi >= 0) c.VisibleIndex = vi;
                            c.SetGroupIndexCore((int?)e.Attribute("GroupIndex") ?? -1);
                            var so = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)e.Attribute("SortOrder") ?? "None");
                            var si = (int?)e.Attribute("SortIndex") ?? -1;
                            if (so != ColumnSortOrder.None) sorted.Add(Tuple.Create(si, new GridColumnSortInfo(c, so)));
                        }
                        foreach (var s in sorted.OrderBy(t => t.Item1)) cv.SortInfo.Add(s.Item2);
                    }
                    finally { cv.SortInfo.EndUpdate(); }
                }
                var filter = root.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == "ActiveFilterString")?.Value;
                if (filter != null) cv.ActiveFilterString = filter;
            }
            finally { cv.EndUpdate(); }
        }

        /// <summary>The screen scaling now (96 dpi = 1).</summary>
        private static float CurrentScale()
        {
            try { using (var g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero)) return g.DpiX / 96f; }
            catch (System.Exception) { return 1f; }
        }

        public static void Save(BaseView view, string file) => Write(view).Save(file);
        public static void Save(BaseView view, Stream stream) => Write(view).Save(stream);
        public static void Restore(BaseView view, string file) { if (File.Exists(file)) Read(view, XDocument.Load(file)); }
        public static void Restore(BaseView view, Stream stream) => Read(view, XDocument.Load(stream));
    }
}
