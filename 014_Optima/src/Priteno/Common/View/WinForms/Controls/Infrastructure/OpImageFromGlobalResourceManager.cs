/*
 * Helper that pairs each image slot of a control with a global-resource name held as a string on
 * the target. The slots are Image, the glyphs, the small and large images, the checked, unchecked
 * and grayed pictures, and the background image. The Clear methods use a flag to null either that
 * name on the target or a field the caller passes by reference. The Serialized and
 * FromLocalResources getters share one rule: when the slot's name is non-empty they return null,
 * so only an empty or null name lets a local image through. All state lives on the targets; the
 * manager holds none beyond its shared instance.
 */
using System;
using System.Drawing;

using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpForm = Optima.Common.View.WinForms.OpForm;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
using IGlobalResourceGlyph = Optima.Common.View.WinForms.Controls.IGlobalResourceGlyph;
using IGlobalResourceImage = Optima.Common.View.WinForms.Controls.IGlobalResourceImage;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

public class OpImageFromGlobalResourceManager()
{
    /// <summary>
    /// Created once during static initialization; the constructor stays public, so Instance is the
    /// shared copy rather than the only possible one.
    /// </summary>
    private static readonly OpImageFromGlobalResourceManager s_Instance = new();
    static public OpImageFromGlobalResourceManager Instance { get { return s_Instance; } }

    #region ClearRemoteResource

    /// <summary>
    /// Each call clears exactly one side: clearImage true nulls the target's Image name and leaves
    /// the ref field alone, false nulls the ref field and leaves the target untouched. The nine
    /// Clear methods that follow in this region use the same pattern for their own slot and are all
    /// virtual, so a subclass can change how a slot is cleared.
    /// </summary>
    public virtual void ClearImageRemoteResource(IGlobalResourceImage target, bool clearImage, ref string remoteResourceImage)
    {
        if (clearImage)
        {
            target.Image = null;
        }
        else
        {
            remoteResourceImage = null;
        }
    }

    public virtual void ClearGlyphRemoteResource(IGlobalResourceGlyph target, bool clearImage, ref string remoteResourceGlyph)
    {
        if (clearImage)
        {
            target.Glyph = null;
        }
        else
        {
            remoteResourceGlyph = null;
        }
    }
    public virtual void ClearGlyphDisabledRemoteResource(IGlobalResourceGlyph target, bool clearImage, ref string remoteResourceGlyphDisabled)
    {
        if (clearImage)
        {
            target.GlyphDisabled = null;
        }
        else
        {
            remoteResourceGlyphDisabled = null;
        }
    }
    public virtual void ClearLargeGlyphRemoteResource(IGlobalResourceGlyph target, bool clearImage, ref string remoteResourceLargeGlyph)
    {
        if (clearImage)
        {
            target.LargeGlyph = null;
        }
        else
        {
            remoteResourceLargeGlyph = null;
        }
    }
    public virtual void ClearLargeGlyphDisabledRemoteResource(IGlobalResourceGlyph target, bool clearImage, ref string remoteResourceLargeGlyphDisabled)
    {
        if (clearImage)
        {
            target.LargeGlyphDisabled = null;
        }
        else
        {
            remoteResourceLargeGlyphDisabled = null;
        }
    }
    /// <summary>
    /// LargeImage and SmallImage come from the small/large image interface rather than the glyph
    /// one, but the either-or rule is the same.
    /// </summary>
    public virtual void ClearLargeImageRemoteResource(IGlobalResourceSmallLargeImage target, bool clearImage, ref string remoteResourceLargeImage)
    {
        if (clearImage)
        {
            target.LargeImage = null;
        }
        else
        {
            remoteResourceLargeImage = null;
        }
    }
    public virtual void ClearSmallImageRemoteResource(IGlobalResourceSmallLargeImage target, bool clearImage, ref string remoteResourceSmallImage)
    {
        if (clearImage)
        {
            target.SmallImage = null;
        }
        else
        {
            remoteResourceSmallImage = null;
        }
    }
    /// <summary>
    /// The checked and unchecked pictures share one interface; the grayed picture below needs the
    /// wider checked-unchecked-grayed interface.
    /// </summary>
    public virtual void ClearPictureCheckedRemoteResource(IGlobalResourcePictureCheckedUnchecked target, bool clearImage, ref string remoteResourcePictureChecked)
    {
        if (clearImage)
        {
            target.PictureChecked = null;
        }
        else
        {
            remoteResourcePictureChecked = null;
        }
    }
    public virtual void ClearPictureUncheckedRemoteResource(IGlobalResourcePictureCheckedUnchecked target, bool clearImage, ref string remoteResourcePictureUnchecked)
    {
        if (clearImage)
        {
            target.PictureUnchecked = null;
        }
        else
        {
            remoteResourcePictureUnchecked = null;
        }
    }
    public virtual void ClearPictureGrayedRemoteResource(IGlobalResourcePictureCheckedUncheckedGrayed target, bool clearImage, ref string remoteResourcePictureGrayed)
    {
        if (clearImage)
        {
            target.PictureGrayed = null;
        }
        else
        {
            remoteResourcePictureGrayed = null;
        }
    }

    #endregion
    #region GetGlobalResourceSerialized

    /// <summary>
    /// Returns the image to write out for the slot: null when Image holds a non-empty
    /// global-resource name, otherwise whatever ImageFromLocalResources yields, which may itself be
    /// null. Example: Image = "Logo" gives null; Image = "" or null gives the local image. The
    /// other Serialized getters apply the same test to their own slot.
    /// </summary>
    public Image GetImageSerialized(IGlobalResourceImage target)
    {
        if (!String.IsNullOrEmpty(target.Image)) return null;
        return target.ImageFromLocalResources;
    }
    public Image GetGlyphSerialized(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.Glyph)) return null;
        return target.GlyphFromLocalResources;
    }
    public Image GetGlyphDisabledSerialized(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.GlyphDisabled)) return null;
        return target.GlyphDisabledFromLocalResources;
    }
    public Image GetLargeGlyphSerialized(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.LargeGlyph)) return null;
        return target.LargeGlyphFromLocalResources;
    }
    public Image GetLargeGlyphDisabledSerialized(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.LargeGlyphDisabled)) return null;
        return target.LargeGlyphDisabledFromLocalResources;
    }
    public Image GetLargeImageSerialized(IGlobalResourceSmallLargeImage target)
    {
        if (!String.IsNullOrEmpty(target.LargeImage)) return null;
        return target.LargeImageFromLocalResources;
    }
    public Image GetSmallImageSerialized(IGlobalResourceSmallLargeImage target)
    {
        if (!String.IsNullOrEmpty(target.SmallImage)) return null;
        return target.SmallImageFromLocalResources;
    }
    public Image GetPictureCheckedSerialized(IGlobalResourcePictureCheckedUnchecked target)
    {
        if (!String.IsNullOrEmpty(target.PictureChecked)) return null;
        return target.PictureCheckedFromLocalResources;
    }
    public Image GetPictureUncheckedSerialized(IGlobalResourcePictureCheckedUnchecked target)
    {
        if (!String.IsNullOrEmpty(target.PictureUnchecked)) return null;
        return target.PictureUncheckedFromLocalResources;
    }
    public Image GetPictureGrayedSerialized(IGlobalResourcePictureCheckedUncheckedGrayed target)
    {
        if (!String.IsNullOrEmpty(target.PictureGrayed)) return null;
        return target.PictureGrayedFromLocalResources;
    }

    #endregion
    #region GetFromLocalResources

    /// <summary>
    /// Same non-empty-name test as the Serialized getters, but the fallback reads the target's
    /// ImageBase property instead of ImageFromLocalResources, so a slot with a global-resource name
    /// reports no local image at all; the getters below repeat this for their slots.
    /// </summary>
    public Image GetImageFromLocalResources(IGlobalResourceImage target)
    {
        if (!String.IsNullOrEmpty(target.Image)) return null;
        return target.ImageBase;
    }
    public Image GetGlyphFromLocalResources(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.Glyph)) return null;
        return target.GlyphBase;
    }
    public Image GetGlyphDisabledFromLocalResources(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.GlyphDisabled)) return null;
        return target.GlyphDisabledBase;
    }
    public Image GetLargeGlyphFromLocalResources(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.LargeGlyph)) return null;
        return target.LargeGlyphBase;
    }
    public Image GetLargeGlyphDisabledFromLocalResources(IGlobalResourceGlyph target)
    {
        if (!String.IsNullOrEmpty(target.LargeGlyphDisabled)) return null;
        return target.LargeGlyphDisabledBase;
    }
    public Image GetLargeImageFromLocalResources(IGlobalResourceSmallLargeImage target)
    {
        if (!String.IsNullOrEmpty(target.LargeImage)) return null;
        return target.LargeImageBase;
    }
    public Image GetSmallImageFromLocalResources(IGlobalResourceSmallLargeImage target)
    {
        if (!String.IsNullOrEmpty(target.SmallImage)) return null;
        return target.SmallImageBase;
    }
    public Image GetPictureCheckedFromLocalResources(IGlobalResourcePictureCheckedUnchecked target)
    {
        if (!String.IsNullOrEmpty(target.PictureChecked)) return null;
        return target.PictureCheckedBase;
    }
    public Image GetPictureUncheckedFromLocalResources(IGlobalResourcePictureCheckedUnchecked target)
    {
        if (!String.IsNullOrEmpty(target.PictureUnchecked)) return null;
        return target.PictureUncheckedBase;
    }
    public Image GetPictureGrayedFromLocalResources(IGlobalResourcePictureCheckedUncheckedGrayed target)
    {
        if (!String.IsNullOrEmpty(target.PictureGrayed)) return null;
        return target.PictureGrayedBase;
    }

    #endregion

    /// <summary>
    /// Background counterpart of the Clear methods above, with the same either-or choice between
    /// the target's BackgroundImage name and the caller's ref field; unlike them it is not virtual.
    /// </summary>
    public void ClearBackgroundImageRemoteResource(IGlobalResourceBackgroundImage target, bool clearImage, ref string backgroundImageFromGlobalResource)
    {
        if (clearImage)
        {
            target.BackgroundImage = null;
        }
        else
        {
            backgroundImageFromGlobalResource = null;
        }
    }
    /// <summary>
    /// Null when BackgroundImage names a global resource, otherwise the target's
    /// BackgroundImageFromLocalResource image.
    /// </summary>
    public Image GetBackgroundImageSerialized(IGlobalResourceBackgroundImage target)
    {
        if (!String.IsNullOrEmpty(target.BackgroundImage)) return null;
        return target.BackgroundImageFromLocalResource;
    }
    /// <summary>
    /// The form variant: a form has no global-resource image name, so its own (local) background
    /// image is the one serialized.
    /// </summary>
    public Image GetFormBackgroundImageSerialized(OpForm target)
    {
        return target.BackgroundImage;
    }
    /// <summary>
    /// Same empty-name test; the fallback here is BackgroundImageBase.
    /// </summary>
    public Image GetBackgroundImageFromLocalResource(IGlobalResourceBackgroundImage target)
    {
        if (!String.IsNullOrEmpty(target.BackgroundImage)) return null;
        return target.BackgroundImageBase;
    }
}
