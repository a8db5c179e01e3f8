// Stands in for DevExpress.XtraEditors design-time attributes (DXCategory) and the category names they take.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    [AttributeUsage(AttributeTargets.All)]
    public partial class DXCategoryAttribute : CategoryAttribute
    {
        public DXCategoryAttribute(string category) : base(category) { }
    }

    public static partial class CategoryName
    {
        public const string Appearance = "Appearance", Behavior = "Behavior", Options = "Options", Data = "Data", Layout = "Layout", Events = "Events", Properties = "Properties", Format = "Format", Editor = "Editor";
    }
}
