/*
 * Designer for an OpImageListFromGlobalResource that exposes two verbs. One opens a picker over
 * the images from ResourceManager and appends the chosen ones to the list. The other empties the
 * list. The verb collection is built once in the constructor and returned on every read of Verbs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design;

using OpImageRemoteResourceEditorUI = Optima.Common.View.WinForms.Design.UI.OpImageRemoteResourceEditorUI;
namespace ImageListDesigners
{
    [Localizable(false)]
    internal class ImageListDesigner : ComponentDesigner
    {
        protected DesignerVerbCollection ImageVerbs;
		
		public ImageListDesigner()
		{
            ImageVerbs = new DesignerVerbCollection(new[] 
                { 
                    new DesignerVerb("Add Image", AddImage), 
                    new DesignerVerb("Clear", ClearImages) 
                }
            );
		}
		
		public override DesignerVerbCollection Verbs 
		{
            get { return ImageVerbs; }
		}
				
		protected virtual void AddImage(object sender, EventArgs e)
		{
			// The editor is disposed when the block ends, whether or not the dialog was confirmed.
			using (var editor = new OpImageRemoteResourceEditorUI())
            {
                editor.Start(null, ResourceManager.GetImages(), true);
                // Only OK adds images; any other result leaves the list unchanged.
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // The explicitly typed loop casts each selected item, so an element of another
                    // type throws InvalidCastException.
                    foreach (OpImageFromGlobalResource image in editor.SelectedImages)
                    {
                        ImageList.ImageFromGlobalResourceCollection.Add(image);
                    }
                    // This runs once, after all selected entries are added.
                    ImageList.ReCreateImages();
                }
            }
		}

		protected virtual void ClearImages(object sender, EventArgs e)
		{
			ImageList.Clear();
		}
		
		protected virtual OpImageListFromGlobalResource ImageList
		{
			// Yields null when the designed component is of another type.
			get { return (Component as OpImageListFromGlobalResource);  }
		}
	}
}
