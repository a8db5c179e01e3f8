namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// The global-resource images of an OpImageListFromGlobalResource, in order. It is stored as one
    /// string: the resource names separated by spaces (the form the customization view writes).
    /// </summary>
    public class OpImagesFromGlobalResourceCollection : Collection<OpImageFromGlobalResource>
    {
        public OpImagesFromGlobalResourceCollection()
        {
        }

        public OpImagesFromGlobalResourceCollection(string names)
        {
            if (string.IsNullOrEmpty(names))
                return;
            foreach (string name in names.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Add(new OpImageFromGlobalResource(name));
        }

        public string ConvertToString()
        {
            return string.Join(" ", this.Select(image => image.Name));
        }
    }
}
