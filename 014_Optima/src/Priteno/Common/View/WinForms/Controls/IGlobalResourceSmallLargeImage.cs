using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace Priteno.Common.View.WinForms.Controls
{
    /// <summary>
    /// Small and large images follow the same four-member pattern as the checked and unchecked
    /// contract. This interface does not derive from that one, so a control may implement either of
    /// them or both.
    /// </summary>
    public interface IGlobalResourceSmallLargeImage
    {
        /// <summary>
        /// Only the string property carries the editor and DefaultValue(null). Setting it back to
        /// null drops it from the designer code, while the Serialized image below is still written
        /// whenever it is not null.
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the small image displayed within the element."),
        DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        string SmallImage { get; set; }
        /// <summary>
        /// Base image to show on control (do not serialize)
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the small image displayed within the element."),
        ReadOnly(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image SmallImageBase { get; set; }
        /// <summary>
        /// Gets or sets the image from Base64 encoded string. The setter is set up for local icon store in Priteno Common.
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the small image displayed within the element from local resources."),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image SmallImageFromLocalResources { get; set; }
        /// <summary>
        /// Base64 string for desrialization
        /// </summary>
        [DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Browsable(false)]
        Image SmallImageSerialized { get; set; }
        /// <summary>
        /// Clears SmallImage from remote base64 resources depending on switch. It is used to leave opportnity to set image from another resource.
        /// </summary>
        void ClearSmallImageFromGlobalResource(bool clearImage);

        /// <summary>
        /// Mirrors SmallImage attribute for attribute. Each size has its own members and its own
        /// clear method with its own flag, so the two images are cleared by separate calls.
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the large image displayed within the element."),
        DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        string LargeImage { get; set; }
        /// <summary>
        /// Base image to show on control (do not serialize)
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the large image displayed within the element."),
        ReadOnly(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image LargeImageBase { get; set; }
        /// <summary>
        /// Gets or sets the image from Base64 encoded string. The setter is set up for local icon store in Priteno Common.
        /// </summary>
        [Category("Appearance"),
        Description("Specifies the large image displayed within the element from local resources."),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image LargeImageFromLocalResources { get; set; }
        /// <summary>
        /// Base64 string for desrialization
        /// </summary>
        [DefaultValue(null),
        RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
        Localizable(true),
        Browsable(false)]
        Image LargeImageSerialized { get; set; }
        /// <summary>
        /// Clears LargeImage from remote base64 resources depending on switch. It is used to leave opportnity to set image from another resource.
        /// </summary>
        void ClearLargeImageFromGlobalResource(bool clearImage);
    }
}
