/*
 * Embeds image bytes directly in an img tag as a base64 data URI, so no external file is
 * referenced.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    using System;

    public class ImageHtmlControl : BaseStylizedHtmlControl
    {
        private byte[] image;
        private ImageFileType imageType;
        public ImageHtmlControl(byte[] image, ImageFileType imageType)
        {
            this.image = image;
            this.imageType = imageType;
        }

        public override string Html
        {
            get
            {
                // Null or empty data yields no markup and returns before ImageTypeText is read, so
                // an unsupported type does not throw in that case.
                if (image == null || image.Length == 0)
                    return "";

                string base64image = Convert.ToBase64String(image);
                // PNG bytes, for example, give src="data:image/png;base64,...".
                return "<img " + StyleAttributes + " src=\"data:image/" + ImageTypeText + ";base64," + base64image + "\"/>";
            }
        }
        private string ImageTypeText
        {
            get
            {
                switch (imageType)
                {
                    case ImageFileType.PNG:
                        return "png";
                    case ImageFileType.SVG:
                        return "svg+xml";
                    default:
                        // Only PNG and SVG map to MIME subtypes; any other value throws when Html
                        // is read.
                        throw new ArgumentException();
                }
            }
        }
    }
}
