using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace Priteno.Common.View.WinForms.Controls
{
    /// <summary>
    /// Adds a grayed state with the same four members and clear method as the checked and unchecked
    /// ones, so an implementing control also fulfils the base contract. The attributes mirror the
    /// checked pair and should stay in step with it. A differing Browsable,
    /// DesignerSerializationVisibility or DefaultValue would change what the designer writes into
    /// the form's code for this image alone.
    /// </summary>
    public interface IGlobalResourcePictureCheckedUncheckedGrayed : IGlobalResourcePictureCheckedUnchecked
    {
        /// <summary>
        /// Gets or sets the PictureGrayed image from Base64 encoded string
        /// </summary>
        [Category("Appearance"),
        Description("Gets or sets the PictureGrayed image from remote resources"),
        DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        string PictureGrayed { get; set; }
        /// <summary>
        /// Base image to show on control (do not serialize)
        /// </summary>
        [Category("Appearance"),
        Description("PictureGrayed image shown on control"),
        ReadOnly(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureGrayedBase { get; set; }
        /// <summary>
        /// Gets or sets the PictureGrayed image from Base64 encoded string. The setter is set up for local icon store in Priteno Common.
        /// </summary>
        [Category("Appearance"),
        Description("Gets or sets the PictureGrayed image from local resources"),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image PictureGrayedFromLocalResources { get; set; }
        /// <summary>
        /// Base64 string for desrialization
        /// </summary>
        [DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Browsable(false)]
        Image PictureGrayedSerialized { get; set; }
        /// <summary>
        /// Clears PictureGrayed from remote base64 resources depending on switch. It is used to leave opportnity to set image from another resource.
        /// </summary>
        void ClearPictureGrayedFromGlobalResource(bool clearImage);
    }
}
