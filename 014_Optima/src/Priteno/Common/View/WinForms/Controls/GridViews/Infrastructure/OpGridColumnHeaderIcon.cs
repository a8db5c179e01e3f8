using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Controls;

using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    /// <summary>
    /// Class OpGridColumnHeaderIcon.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OpGridColumnHeaderIcon
    {
        /// <summary>
        /// Null by default, matching its DefaultValue, so the designer serializes the image only
        /// when one is set.
        /// </summary>
        private Image image;
        private int margin;
        private string toolTip;

        /// <summary>
        /// Initializes a new instance of the OpGridColumnHeaderIcon class.
        /// </summary>
        public OpGridColumnHeaderIcon()
        {
            // These must stay equal to the DefaultValue attributes below (5 and the empty string),
            // or the designer serializes or resets the wrong values.
            margin = 5;
            toolTip = string.Empty;
        }

        /// <summary>
        /// Gets or sets the image
        /// </summary>
        [DefaultValue((string)null)]
        [Description("Obraz ikonki")]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Gets or sets the margin
        /// </summary>
        [Description("Odstęp pomiędzy ikonką a tekstem w nagłówku kolumny")]
        [NotifyParentProperty(true)]
        [DefaultValue(5)]
        public int Margin
        {
            get { return margin; }
            // Not range-checked; any integer, including a negative one, is stored as the gap
            // between icon and header text.
            set { margin = value; }
        }

        /// <summary>
        /// Gets or sets the toolTip
        /// </summary>
        [Description("ToolTip ikonki")]
        [DefaultValue("")]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        /// <summary>
        /// Returns the string that represents the current icon
        /// </summary>
        public override string ToString() => OptionsHelper.GetObjectText(this);
    }
}
