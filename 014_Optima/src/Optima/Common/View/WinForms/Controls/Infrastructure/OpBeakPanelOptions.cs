using DevExpress.Utils;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Klasa przechowuje dane na temat panelu rozwijanego
    /// </summary>
    public class OpBeakPanelOptions : BeakPanelOptions
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpBeakPanelOptions(OpFlyoutPanel owner)
            : base(owner)
        {
            // The default border colour comes from a method call, not a constant, so it cannot be
            // given as a DefaultValue attribute. The ShouldSerialize/Reset pairs below carry the
            // default instead.
            BorderColor = OpFlyoutPanel.GetAccentColor();
        }

        /// <summary>
        /// Kolor tła
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Wskazanie czy właściwość ma wartość różną od domyślnej
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            // The default is read at call time, so a changed default background changes what
            // counts as non-default.
            return BackColor != OpFlyoutPanel.GetDefaultBackColor();
        }

        /// <summary>
        /// Ustalenie wartości domyślnej
        /// </summary>
        private void ResetBackColor()
        {
            BackColor = OpFlyoutPanel.GetDefaultBackColor();
        }

        /// <summary>
        /// Kolor linii obramowania
        /// </summary>
        public override Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }

        /// <summary>
        /// Wskazanie czy właściwość ma wartość różną od domyślnej
        /// </summary>
        private bool ShouldSerializeBorderColor()
        {
            return BorderColor != OpFlyoutPanel.GetAccentColor();
        }

        /// <summary>
        /// Ustalenie wartości domyślnej
        /// </summary>
        private void ResetBorderColor()
        {
            BorderColor = OpFlyoutPanel.GetAccentColor();
        }
    }
}
