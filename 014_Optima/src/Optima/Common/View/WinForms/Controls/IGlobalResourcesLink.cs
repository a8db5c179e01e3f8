/*
 * Defines the design-time contract for controls whose images can come from a global resource store
 * or from local resources. Each image slot is four properties plus a Clear method: a string picked
 * through OpImageFromGlobalResourcesEditor, an Image the designer persists but hides from the
 * grid, a read-only Image the grid shows but never persists, and a local-resource Image the grid
 * edits but the designer does not write out. The editable members carry RefreshProperties.Repaint,
 * so a change in one redraws the grid with its sibling values.
 */
using System.Drawing;
using System.ComponentModel;
using Optima.Common.View.WinForms.Design.Editors;

namespace Optima.Common.View.WinForms.Controls;

public interface IGlobalResourceImage
{
    /// <summary>
    /// The value is a string chosen through OpImageFromGlobalResourcesEditor, not an Image. With
    /// DefaultValue null, a null string counts as unset and the designer writes nothing for it.
    /// </summary>
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Localizable(true)]
    [DefaultValue(null)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from remote resources")]
    string Image
    {
        get;
        set;
    }

    /// <summary>
    /// Browsable false hides this Image from the grid, but its serialization visibility stays at
    /// the default, so the designer still persists it. With Localizable true, a localizable form
    /// stores it in the resource file, and null is skipped because it matches DefaultValue.
    /// </summary>
    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image ImageSerialized
    {
        get;
        set;
    }

    /// <summary>
    /// ReadOnly lets the grid show this Image without editing it, and Hidden keeps it out of
    /// generated code, so the designer does not write out the value it shows.
    /// </summary>
    [Category("Appearance")]
    [ReadOnly(true)]
    [Description("Image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image ImageBase
    {
        get;
        set;
    }

    /// <summary>
    /// This member can be edited in the grid but is marked Hidden, so the designer writes nothing
    /// through it. Repaint refreshes the other members after a change.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image ImageFromLocalResources
    {
        get;
        set;
    }

    /// <summary>
    /// What the flag changes is left to each implementation.
    /// </summary>
    void ClearImageFromGlobalResource(bool clearImage);
}

/// <summary>
/// Holds four slots, Glyph, GlyphDisabled, LargeGlyph and LargeGlyphDisabled. Each has the same
/// string, Serialized, Base and FromLocalResources members and its own Clear method, as in
/// IGlobalResourceImage.
/// </summary>
public interface IGlobalResourceGlyph
{
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Localizable(true)]
    [DefaultValue(null)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from remote resources")]
    string Glyph
    {
        get;
        set;
    }

    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image GlyphSerialized
    {
        get;
        set;
    }

    [Category("Appearance")]
    [ReadOnly(true)]
    [Description("Image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image GlyphBase
    {
        get;
        set;
    }

    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image GlyphFromLocalResources
    {
        get;
        set;
    }

    void ClearGlyphFromGlobalResource(bool clearImage);

    /// <summary>
    /// Second slot; its attributes match the Glyph slot, only in another order, which has no
    /// effect.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from remote resources")]
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    string GlyphDisabled
    {
        get;
        set;
    }

    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image GlyphDisabledSerialized
    {
        get;
        set;
    }

    [ReadOnly(true)]
    [Category("Appearance")]
    [Description("Image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image GlyphDisabledBase
    {
        get;
        set;
    }

    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image GlyphDisabledFromLocalResources
    {
        get;
        set;
    }

    void ClearGlyphDisabledFromGlobalResource(bool clearImage);

    /// <summary>
    /// Third slot, same four-property pattern, cleared by ClearLargeGlyphFromGlobalResource.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from remote resources")]
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    string LargeGlyph
    {
        get;
        set;
    }

    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image LargeGlyphSerialized
    {
        get;
        set;
    }

    [Category("Appearance")]
    [ReadOnly(true)]
    [Description("Image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image LargeGlyphBase
    {
        get;
        set;
    }

    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image LargeGlyphFromLocalResources
    {
        get;
        set;
    }

    void ClearLargeGlyphFromGlobalResource(bool clearImage);

    /// <summary>
    /// Last slot, cleared by ClearLargeGlyphDisabledFromGlobalResource.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from remote resources")]
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    string LargeGlyphDisabled
    {
        get;
        set;
    }

    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image LargeGlyphDisabledSerialized
    {
        get;
        set;
    }

    [Category("Appearance")]
    [ReadOnly(true)]
    [Description("Image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image LargeGlyphDisabledBase
    {
        get;
        set;
    }

    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Gets or sets the image from local resources")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image LargeGlyphDisabledFromLocalResources
    {
        get;
        set;
    }

    void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage);
}

/// <summary>
/// Same slot pattern for a background image, kept apart so a control can implement it alone or
/// together with IGlobalResourceImage.
/// </summary>
public interface IGlobalResourceBackgroundImage
{
    [RefreshProperties(RefreshProperties.Repaint)]
    [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Localizable(true)]
    [DefaultValue(null)]
    [Category("Appearance")]
    [Description("Gets or sets the background image from remote resources")]
    string BackgroundImage
    {
        get;
        set;
    }

    [Localizable(true)]
    [Browsable(false)]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    Image BackgroundImageSerialized
    {
        get;
        set;
    }

    [Category("Appearance")]
    [ReadOnly(true)]
    [Description("Background image shown on control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image BackgroundImageBase
    {
        get;
        set;
    }

    /// <summary>
    /// The name ends in Resource, not Resources as in the other interfaces, so implementations must
    /// match this exact spelling.
    /// </summary>
    [Localizable(true)]
    [Category("Appearance")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("The background image used for the control")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    Image BackgroundImageFromLocalResource
    {
        get;
        set;
    }

    void ClearBackgroundImageFromGlobalResource(bool clearImage);
}

/// <summary>
/// A control that takes both an image and a background image from the global resources.
/// </summary>
public interface IGlobalResourceImageWithBackGround : IGlobalResourceImage, IGlobalResourceBackgroundImage
{
}
