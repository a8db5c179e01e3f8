using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace Priteno.Common.View.WinForms.Controls
{
    /// <summary>
    /// Contract for a control with a checked and an unchecked image. Each state has four members
    /// that are implemented together. The string property is edited in the designer through
    /// OpImageFromGlobalResourcesEditor. The Base image is read-only in the property grid and
    /// hidden from serialization. The FromLocalResources image is shown in the grid but hidden from
    /// serialization. The Serialized image is kept out of the grid but is still written by the
    /// designer, because Browsable(false) does not hide a property from serialization.
    /// DefaultValue(null) keeps null values out of the generated code. Localizable(true) sends
    /// non-null values to the form's resource file when the form is localizable.
    /// RefreshProperties.Repaint makes the grid redraw after an edit, so the read-only Base shows
    /// the new image.
    /// </summary>
    public interface IGlobalResourcePictureCheckedUnchecked
    {
        /// <summary>
        /// Gets or sets the image from Base64 encoded string.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Description("Gets or sets the image from remote resources"),
        Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        string PictureChecked { get; set; }
        /// <summary>
        /// Base image to show on control (do not serialize)
        /// </summary>
        [Category("Appearance"),
        Description("Image shown on control"),
        ReadOnly(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureCheckedBase { get; set; }
        /// <summary>
        /// Gets or sets the image from Base64 encoded string. The setter is set up for local icon store in Priteno Common.
        /// </summary>
        [Category("Appearance"),
        Description("Gets or sets the image from local resources"),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureCheckedFromLocalResources { get; set; }
        /// <summary>
        /// Base64 string desrialized (if overriden it can contain Base64 string from different program module). Do not serialize.
        /// </summary>
        [DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Browsable(false)]
        Image PictureCheckedSerialized { get; set; }
        /// <summary>
        /// Clears PictureChecked from remote base64 resources depending on switch. It is used to leave opportnity to set image from another resource.
        /// </summary>
        void ClearPictureCheckedFromGlobalResource(bool clearImage);
        /// <summary>
        /// Gets or sets the image from Base64 encoded string
        /// </summary>
        [Category("Appearance"),
        Description("Gets or sets the image from remote resources"),
        DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        string PictureUnchecked { get; set; }
        /// <summary>
        /// Base image to show on control (do not serialize)
        /// </summary>
        [Category("Appearance"),
        Description("Image shown on control"),
        ReadOnly(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureUncheckedBase { get; set; }
        /// <summary>
        /// Gets or sets the image from Base64 encoded string. The setter is set up for local icon store in Priteno Common.
        /// </summary>
        [Category("Appearance"),
        Description("Gets or sets the image from local resources"),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureUncheckedFromLocalResources { get; set; }
        /// <summary>
        /// Base image for serialization (if overriden it can contain Base64 string from different program module). Do not serialize.
        /// </summary>
        [DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Browsable(false)]
        Image PictureUncheckedSerialized { get; set; }
        /// <summary>
        /// Clears PictureUnchecked from remote base64 resources depending on switch. It is used to leave opportnity to set image from another resource.
        /// </summary>
        void ClearPictureUncheckedFromGlobalResource(bool clearImage);
    }
}
