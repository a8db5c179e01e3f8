/*
 * Caption buttons with their own image for skinned DevExpress forms. OpFormCustomCaptionButton
 * holds the image, tooltip, visibility and enabled state, and raises Click through OnClick. The
 * painter draws a visible custom button from a copy of the skin element, using the button's image
 * as the glyph.
 */
using System.Drawing;
using DevExpress.Skins.XtraForm;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpFormCaptionCustomButtonSkinPainter : FormCaptionButtonSkinPainter
    {
        private DevExpress.Skins.SkinElement _frameElement;

        public OpFormCaptionCustomButtonSkinPainter(DevExpress.Skins.ISkinProvider owner) : base(owner) 
        {
            _frameElement = null;
        }
        
        protected override DevExpress.Skins.SkinElement GetSkinElement(DevExpress.Utils.Drawing.ObjectInfoArgs e)
        {
            DevExpress.Skins.SkinElement elem = base.GetSkinElement(e);

            // The copy is cached and rebuilt only when the skin element's owner changes; working
            // on a copy leaves the skin's own element unchanged.
            if ((_frameElement == null) || (_frameElement.Owner != elem.Owner))
            {
                _frameElement = elem.Copy(elem.Owner);
            }

            if (e is OpFormCustomCaptionButton && ((OpFormCustomCaptionButton)e).Visible)
            {
                // The image is drawn without resizing, as a single frame, with no sizing margins
                // and a one-pixel content margin.
                _frameElement.Glyph.Image = ((OpFormCustomCaptionButton)e).Image;
                _frameElement.Glyph.Stretch = DevExpress.Skins.SkinImageStretch.NoResize;
                _frameElement.Glyph.ImageCount = 1;
                _frameElement.Glyph.SizingMargins.All = 0;
                _frameElement.ContentMargins.All = 1;
            }

            return _frameElement;
            
        }

    }

    public class OpFormCustomCaptionButton : FormCaptionButton
    {
        bool _visible = true;
        Image _image = null;
        string _toolTip = string.Empty;
        bool _enabled = true;

        public OpFormCustomCaptionButton() : base(DevExpress.Skins.XtraForm.FormCaptionButtonKind.Custom) { }

        public event System.EventHandler Click;
        
        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Raises Click only when Enabled is true and a handler is attached; on a disabled button
        /// the call does nothing.
        /// </summary>
        public void OnClick()
        {
            if (Enabled && Click != null)
                Click(this, System.EventArgs.Empty);
        }

    }
}
