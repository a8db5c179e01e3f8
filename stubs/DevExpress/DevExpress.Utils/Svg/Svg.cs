// Stands in for DevExpress.Utils.Svg and the image collections: vector images are kept as their source text, rendered as a blank image of the asked size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils.Svg
{
    public partial class SvgImage : ICloneable
    {
        public SvgImage() { }
        public SvgImage(Stream stream) { using (var r = new StreamReader(stream, Encoding.UTF8, true, 1024, true)) Source = r.ReadToEnd(); }

        public string Source { get; private set; }
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;

        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromFile(string path) { using (var s = File.OpenRead(path)) return new SvgImage(s); }
        public static SvgImage FromResources(string resourceName, System.Reflection.Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(resourceName)) return s == null ? new SvgImage() : new SvgImage(s);
        }
        public static implicit operator SvgImage(byte[] data) => data == null ? null : new SvgImage(new MemoryStream(data));

        public Image Render(object palette, double scale = 1.0) => new Bitmap(Math.Max(1, (int)(Width * scale)), Math.Max(1, (int)(Height * scale)));
        public Image Render(Size size, object palette) => new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        public object Clone() => new SvgImage { Source = Source, Width = Width, Height = Height };
        public void Save(Stream stream) { var bytes = Encoding.UTF8.GetBytes(Source ?? string.Empty); stream.Write(bytes, 0, bytes.Length); }
    }

    public partial class SvgBitmap
    {
        public SvgBitmap(SvgImage image) { SvgImage = image; }
        public SvgImage SvgImage { get; }
        public Image Render(object palette, double scale = 1.0) => SvgImage.Render(palette, scale);
        public static SvgBitmap Create(SvgImage image) => new SvgBitmap(image);
    }
}

namespace DevExpress.Utils
{
    using DevExpress.Utils.Svg;

    /// <summary>Vector images from their bytes (an .svg resource) and raster images from vector ones.</summary>
    public static class SvgImageExtensions
    {
        public static SvgImage ToSvgImage(this byte[] data) => data;
        public static Image ToImage(this SvgImage image) => image?.Render(null);
    }

    public partial class SvgImageCollection : Component, IEnumerable
    {
        private readonly List<KeyValuePair<string, SvgImage>> items = new List<KeyValuePair<string, SvgImage>>();

        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) : this() { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public int Count => items.Count;
        public SvgImage this[int index] => items[index].Value;
        public SvgImage this[string name] { get { foreach (var i in items) if (i.Key == name) return i.Value; return null; } }
        public void Add(string name, SvgImage image) => items.Add(new KeyValuePair<string, SvgImage>(name, image));
        public void Add(SvgImage image) => Add(string.Empty, image);
        public void Add(string name, string uri) => Add(name, new SvgImage());
        public bool ContainsKey(string name) { foreach (var i in items) if (i.Key == name) return true; return false; }
        public void Clear() => items.Clear();
        public Image GetImage(int index) => this[index]?.Render(null);
        public string GetName(int index) => items[index].Key;
        public IEnumerator GetEnumerator() { foreach (var i in items) yield return i.Value; }
    }

    /// <summary>A list of images addressed by index or name (an ImageList that also keeps the images' names).</summary>
    public partial class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public ImageCollection() { Images = CreateImages(true, false); }
        protected virtual Images CreateImages(bool allowModifyImages, bool forceMakeBitmapTransparent) => new Images(this, allowModifyImages);
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        /// <summary>The images changed (raised by OnChanged).</summary>
        public event EventHandler Changed;
        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal ImageList List => list;
        public Images Images { get; }
        public Size ImageSize { get => list.ImageSize; set => list.ImageSize = value; }
        public Color TransparentColor { get => list.TransparentColor; set => list.TransparentColor = value; }
        public ImageCollectionStreamer ImageStream { get; set; }
        public bool IsDpiAware { get; set; }
        public ContainerControl ContainerControl { get; set; }
        public void Clear() => Images.Clear();
        public void BeginInit() { }
        public void EndInit() { }

        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string name) => Images.Add(image, name);
        public void InsertImage(Image image, string name, Type resourceType, string resourceName) => Images.Add(image, name);
        public void InsertGalleryImage(string name, string id, Image image, int index) => Images.Add(image, name);
        public Image GetImage(int index) => index >= 0 && index < Images.Count ? Images[index] : null;
        public static Image GetImageListImage(object images, int index)
        {
            if (images is ImageCollection c) return c.GetImage(index);
            if (images is ImageList l) return index >= 0 && index < l.Images.Count ? l.Images[index] : null;
            if (images is SvgImageCollection s) return index >= 0 && index < s.Count ? s.GetImage(index) : null;
            return null;
        }
        public static bool IsImageListImageExists(object images, int index) => GetImageListImage(images, index) != null;
        public static Size GetImageListSize(object images) =>
            images is ImageCollection c ? c.ImageSize : images is ImageList l ? l.ImageSize : images is SvgImageCollection s ? s.ImageSize : Size.Empty;
        public static int GetImageListImageCount(object images) =>
            images is ImageCollection c ? c.Images.Count : images is ImageList l ? l.Images.Count : images is SvgImageCollection s ? s.Count : 0;

        protected override void Dispose(bool disposing) { if (disposing) list.Dispose(); base.Dispose(disposing); }
    }

    public partial class SharedImageCollection : Component
    {
        public SharedImageCollection() { }
        public SharedImageCollection(IContainer container) : this() { container?.Add(this); }
        public ImageCollection ImageSource { get; } = new ImageCollection();
    }

    public partial class ImageCollectionStreamer
    {
        public ImageCollectionStreamer() { }
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    public partial class Images : IEnumerable
    {
        private readonly ImageCollection owner;
        private readonly List<string> names = new List<string>();
        public Images(ImageCollection owner) { this.owner = owner; }
        public Images(ImageCollection owner, bool allowModifyImages) : this(owner) { }

        public int Count => owner.List.Images.Count;
        public Image this[int index] => owner.List.Images[index];
        public Image this[string name] { get { int i = names.IndexOf(name); return i < 0 ? null : this[i]; } }
        public StringCollectionWrapper Keys => new StringCollectionWrapper(names);
        public int Add(Image image) => Add(image, string.Empty);
        public int Add(Image image, string name)
        {
            owner.List.Images.Add(image ?? new Bitmap(1, 1));
            names.Add(name ?? string.Empty);
            return Count - 1;
        }
        public void AddRange(Image[] images) { foreach (var i in images) Add(i); }
        public void AddImageStrip(Image strip) => owner.List.Images.AddStrip(strip);
        public void Insert(int index, Image image, string name)
        {
            var all = new List<Image>();
            foreach (Image i in owner.List.Images) all.Add(i);
            all.Insert(index, image);
            names.Insert(index, name ?? string.Empty);
            owner.List.Images.Clear();
            foreach (var i in all) owner.List.Images.Add(i);
        }
        public void Insert(int index, Image image) => Insert(index, image, string.Empty);
        public void Remove(Image image) { int i = IndexOf(image); if (i >= 0) RemoveAt(i); }
        public void RemoveAt(int index) { owner.List.Images.RemoveAt(index); names.RemoveAt(index); }
        public void Clear() { owner.List.Images.Clear(); names.Clear(); }
        public int IndexOf(Image image) { for (int i = 0; i < Count; i++) if (ReferenceEquals(this[i], image)) return i; return -1; }
        public void SetKeyName(int index, string name) { while (names.Count <= index) names.Add(string.Empty); names[index] = name; }
        public IEnumerator GetEnumerator() => owner.List.Images.GetEnumerator();
        public Image[] ToArray() { var a = new Image[Count]; for (int i = 0; i < Count; i++) a[i] = this[i]; return a; }
    }

    public partial class StringCollectionWrapper : IEnumerable
    {
        private readonly List<string> names;
        internal StringCollectionWrapper(List<string> names) { this.names = names; }
        public int Count => names.Count;
        public string this[int index] => names[index];
        public bool Contains(string key) => names.Contains(key);
        public int IndexOf(string key) => names.IndexOf(key);
        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }
}
