/*
 * Image collection for an OpImageListFromGlobalResource owner that can be rebuilt from a
 * collection of named global-resource images.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpImageFromGlobalResource = Optima.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResource;
using OpImagesFromGlobalResourceCollection = Optima.Common.View.WinForms.Controls.Infrastructure.OpImagesFromGlobalResourceCollection;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

public class OpImages : DevExpress.Utils.Images
{
    public OpImages(Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource owner) : 
            base(owner) { }
    public OpImages(Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource owner, bool allowModifyImages) : 
            base(owner, allowModifyImages) { }

    /// <summary>
    /// Replaces the whole contents: after Clear, only entries with a non-empty Name and a non-null
    /// Image are added, in source order, so a skipped entry moves later images to lower indices. An
    /// empty source leaves the collection empty.
    /// </summary>
    public void Assign(OpImagesFromGlobalResourceCollection value)
    {
        Clear();
        foreach (OpImageFromGlobalResource img in value)
        {
            if (!System.String.IsNullOrEmpty(img.Name) && img.Image != null)
            {
                Add(img.Image);
            }
        }
    }
}
