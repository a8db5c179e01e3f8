/*
 * A property-grid value that pairs a resource name with its image. Setting Name looks the image up
 * through ResourceManager.GetImage, and ToString shows the name, or the type name when the name is
 * empty.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System.ComponentModel;
    using System.Drawing;
    using Optima.Common.View.WinForms.Properties;

    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand the value to show Name and Image, both
    /// marked read-only there.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OpImageFromGlobalResource
    {
        private string name;

        public OpImageFromGlobalResource() { name = null; }

        public OpImageFromGlobalResource(string name)
        {
            this.name = null;
            Name = name;
        }

        [ReadOnly(true)]
        public string Name
        {
            get => name;
            set
            {
                name = value;
                Image = ResourceManager.GetImage(value);
            }
        }

        [ReadOnly(true)]
        public Image Image { get; set; }

        public override string ToString() { return string.IsNullOrEmpty(name) ? base.ToString() : name; }
    }
}
