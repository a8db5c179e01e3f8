/*
 * Holds two DevExpress ImageCollection subclasses. The local one adds only constructors. The
 * global one makes the base build its image storage as OpImages and fills it from an
 * OpImagesFromGlobalResourceCollection. Any change to that collection or to ImageSize rebuilds the
 * images through ReCreateImages. The collection is persisted as a string through
 * ImageFromGlobalResourceCollectionString, while ImageStream is hidden from serialization. Image
 * size defaults to 32×32.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpImages = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImages;
namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Komponent rozszerzający <see cref="DevExpress.Utils.ImageCollection"/>, przeznaczony dla obrazów z zasobów lokalnych.
    /// </summary>
    public class OpImageListFromLocalResource : DevExpress.Utils.ImageCollection
    {
        #region Constructors
        public OpImageListFromLocalResource()
        {
        }

        public OpImageListFromLocalResource(IContainer container) : base(container)
        {
        }
        #endregion
    }

    /// <summary>
    /// Komponent rozszerzający <see cref="DevExpress.Utils.ImageCollection"/>, zawierający obrazy globalne dostępne zawsze i wszędzie.
    /// Do wykorzystania przy konstruowaniu komponentów / kontrolek. Ładowanie obrazków we właściwy sposób.
    /// </summary>
    [Designer(typeof(ImageListDesigners.ImageListDesigner))]
    public class OpImageListFromGlobalResource : DevExpress.Utils.ImageCollection
    {
        #region Fields
        /// <summary>
        /// Shared default used when ImageSize is set to Size.Empty and when deciding whether
        /// ImageSize needs serializing.
        /// </summary>
        private static Size defaultImageSize = new Size(32, 32);
        private OpImagesFromGlobalResourceCollection imageFromGlobalResourceCollection;
        #endregion

        #region Constructors
        public OpImageListFromGlobalResource()
        {
            imageFromGlobalResourceCollection = new OpImagesFromGlobalResourceCollection();
            ImageSize = defaultImageSize;
            imageFromGlobalResourceCollection = new OpImagesFromGlobalResourceCollection();
        }

        /// <summary>
        /// Runs the full parameterless initialization first, then adds the component to the
        /// container.
        /// </summary>
        public OpImageListFromGlobalResource(IContainer container) : this()
        {
            container.Add(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Overrides the storage the base creates, so Images can be exposed as OpImages;
        /// forceMakeBitmapTransparent is not passed on.
        /// </summary>
        protected override DevExpress.Utils.Images CreateImages(bool allowModifyImages, bool forceMakeBitmapTransparent)
        {
            return new OpImages(this, allowModifyImages);
        }

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new OpImages Images
        {
            get { return base.Images as OpImages; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImageCollectionStreamer ImageStream
        {
            get { return base.ImageStream; }
            set { base.ImageStream = value; }
        }

        // wymiary poszczególnych obrazków
        public new Size ImageSize
        {
            get { return base.ImageSize; }
            set
            {
                // Example: assigning Size.Empty (0×0) stores 32×32; any other size is stored as
                // given, and the images are rebuilt at the new size.
                if (value == Size.Empty)
                {
                    base.ImageSize = defaultImageSize;
                }
                else
                {
                    base.ImageSize = value;
                }
                ReCreateImages();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)] // po resecie obrazków, samoczynnie odświeżony zostanie również DesignTime
        public OpImagesFromGlobalResourceCollection ImageFromGlobalResourceCollection
        {
            get { return imageFromGlobalResourceCollection; }
            set
            {
                // Replacing the collection rebuilds the images and then raises Changed.
                imageFromGlobalResourceCollection = value;
                ReCreateImages();
                OnChanged();
            }
        }

        [DefaultValue("")]
        [Browsable(false)]
        [Localizable(true)]
        public string ImageFromGlobalResourceCollectionString
        {
            get
            {
               // The string form is what gets serialized. Setting it parses a new collection
               // through the property setter, so the images are rebuilt as well.
               return ImageFromGlobalResourceCollection.ConvertToString();
            }

            set
            {
                ImageFromGlobalResourceCollection = new OpImagesFromGlobalResourceCollection(value);
            }
        }

        /// <summary>
        /// ImageSize is written by the designer only when it differs from 32×32.
        /// </summary>
        private bool ShouldSerializeImageSize()
        {
            return ImageSize != defaultImageSize;
        }
        #endregion

        #region HelperMethods
        protected internal virtual void ReCreateImages()
        {
            // Fills OpImages from the global-resource collection; the setters of ImageSize and
            // ImageFromGlobalResourceCollection both call this.
            Images.Assign(ImageFromGlobalResourceCollection);
        }

        #endregion

        /// <summary>
        /// Clears the collection together with the base images, so a later ReCreateImages does not
        /// bring the old images back.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            ImageFromGlobalResourceCollection.Clear();
        }

    }
}
