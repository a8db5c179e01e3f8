/*
 * WinForms button that shows an image beside its text, with the gap and padding exposed as
 * designer-editable appearance properties. Changing either property repaints the button. Layout
 * comes from OpImageAndTextButtonViewInfo, which CreateViewInfo supplies.
 */
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.ViewInfo;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpImageAndTextButtonViewInfo = Optima.Common.View.WinForms.Controls.Infrastructure.OpImageAndTextButtonViewInfo;
namespace Priteno.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpImageAndTextButton : OpButton
    {
        #region Fields

        /// <summary>
        /// Set to 10 in the constructor, matching the DefaultValue attribute, so the designer does
        /// not serialise 10.
        /// </summary>
        private int indentBetweenImageAndText;
        private Padding imageAndTextPadding;
        /// <summary>
        /// Left padding of 5 only; shared by the constructor, the reset method and the
        /// serialisation check.
        /// </summary>
        static readonly Padding DefaultImageAndTextPadding = new Padding(5, 0, 0, 0);

        #endregion

        #region Properties

        [Category("Appearance")]
        [DefaultValue(10)]
        [Description("Odstęp między tekstem a obrazkiem")]
        public int IndentBetweenImageAndText
        {
            get { return this.indentBetweenImageAndText; }
            set
            {
                // Assigning the value already held does nothing, so no repaint is triggered.
                if (value != this.indentBetweenImageAndText)
                {
                    this.indentBetweenImageAndText = value;
                    this.Invalidate();
                }
            }
        }

        [Description("Padding dla obrazka i tekstu")]
        [Category("Appearance")]
        public Padding ImageAndTextPadding
        {
            get { return imageAndTextPadding; }
            set
            {
                if (value != imageAndTextPadding)
                {
                    imageAndTextPadding = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// ShouldSerialize and Reset follow the WinForms designer naming convention for
        /// ImageAndTextPadding: the property is written to designer code only when it differs from
        /// the default, and Reset restores that default.
        /// </summary>
        bool ShouldSerializeImageAndTextPadding()
        {
            return ImageAndTextPadding != DefaultImageAndTextPadding;
        }

        void ResetImageAndTextPadding()
        {
            ImageAndTextPadding = DefaultImageAndTextPadding;
        }

        #endregion

        #region Constructor

        public OpImageAndTextButton()
        {
            indentBetweenImageAndText = 10;
            imageAndTextPadding = DefaultImageAndTextPadding;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Supplies the view info class used to lay out and paint this button.
        /// </summary>
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new OpImageAndTextButtonViewInfo(this);
        }

        #endregion

    }
}
