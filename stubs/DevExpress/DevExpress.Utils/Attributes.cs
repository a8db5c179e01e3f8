// Stands in for DevExpress.Utils design-time attributes (DXCategory): kept as metadata only.
using System;
using System.ComponentModel;

namespace DevExpress.Utils
{
    [AttributeUsage(AttributeTargets.All)]
    public partial class DXDescriptionAttribute : DescriptionAttribute
    {
        public DXDescriptionAttribute(string description) : base(description) { }
    }
}
