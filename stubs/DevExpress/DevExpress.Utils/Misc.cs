// Stands in for small DevExpress namespaces the files import: DevExpress.Drawing (image formats, paper kinds), DevExpress.Images, DevExpress.Accessibility base.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Drawing
{
    public enum DXImageFormat { Bmp, Emf, Exif, Gif, Icon, Jpeg, MemoryBmp, Png, Tiff, Wmf, Svg }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind { Custom = 0, Letter = 1, A3 = 8, A4 = 9, A5 = 11, B4 = 12, B5 = 13 }
}

namespace DevExpress.Utils.Design
{
    public enum ImageSize { Size16x16, Size32x32 }
    public enum ImageType { Colored, GrayScaled, Office2013, Svg }
}

namespace DevExpress.Images
{
    using DevExpress.Utils.Design;

    /// <summary>The built-in image library; without the images it hands back a blank image of the asked size.</summary>
    public partial class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();
        /// <summary>
        /// The id and type are ignored. Every call returns a new blank bitmap, unlike DevExpress,
        /// which returns the library image stored under that id.
        /// </summary>
        public Image GetImageById(string id, ImageSize size, ImageType type) =>
            size == ImageSize.Size32x32 ? new Bitmap(32, 32) : new Bitmap(16, 16);
        /// <summary>
        /// The uri is ignored, and the result is always a blank 16 by 16 bitmap.
        /// </summary>
        public Image GetImage(string uri) => new Bitmap(16, 16);
    }
}

namespace DevExpress.Accessibility
{
    using System.Collections.Generic;

    public enum ChildType { Button, Item, Cell, Row, Column, Text, Custom, Fragment }
    public enum AccStringId { Button, DropDownButton, SpinBox, SpinUpButton, SpinDownButton, SpinLeftButton, SpinRightButton, CheckEditCheck, CheckEditUncheck, ComboBoxEdit, TextEdit }

    /// <summary>How many children of a kind an accessible object has.</summary>
    public class ChildrenInfo
    {
        public ChildrenInfo() { }
        public ChildrenInfo(string name, int count) { this[name] = count; }
        public ChildrenInfo(ChildType type, int count) : this(type.ToString(), count) { }
        private readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        public int this[string name] { get => counts.TryGetValue(name, out var c) ? c : 0; set => counts[name] = value; }
        public int this[ChildType type] { get => this[type.ToString()]; set => this[type.ToString()] = value; }
        public int Count { get { int n = 0; foreach (var c in counts.Values) n += c; return n; } }
    }

    /// <summary>Accessibility information of a DevExpress control or part (role, name, children).</summary>
    public class BaseAccessible
    {
        private readonly List<BaseAccessible> children = new List<BaseAccessible>();
        private ChildrenInfo childrenInfo;

        public BaseAccessible() { }
        public virtual Control Owner { get; set; }
        public BaseAccessible Parent { get; private set; }
        public IList<BaseAccessible> Children { get { EnsureChildren(); return children; } }
        protected virtual AccessibleRole GetRole() => AccessibleRole.Client;
        protected virtual string GetName() => Owner?.AccessibleName ?? Owner?.Text;
        protected virtual string GetDescription() => Owner?.AccessibleDescription;
        protected virtual AccessibleStates GetState() => AccessibleStates.None;
        protected virtual string GetDefaultAction() => null;
        protected virtual string GetValue() => null;
        protected virtual void DoDefaultAction() { }
        protected virtual ChildrenInfo GetChildrenInfo() => null;
        protected virtual void OnChildrenCountChanged() { }
        public virtual Rectangle ClientBounds => Owner?.ClientRectangle ?? Rectangle.Empty;
        public AccessibleRole Role => GetRole();
        public string Name => GetName();
        public string DefaultAction => GetDefaultAction();
        public virtual AccessibleObject Accessible => Owner?.AccessibilityObject;
        public void PerformDefaultAction() => DoDefaultAction();

        protected void AddChild(BaseAccessible child)
        {
            if (child == null) return;
            child.Parent = this;
            if (child.Owner == null) child.Owner = Owner;
            children.Add(child);
        }
        protected void ClearChildren() => children.Clear();

        /// <summary>Rebuilds the children when the count the object reports changes.</summary>
        private void EnsureChildren()
        {
            var info = GetChildrenInfo();
            if (info == null) return;
            if (childrenInfo != null && childrenInfo.Count == info.Count) return;
            childrenInfo = info;
            children.Clear();
            OnChildrenCountChanged();
        }

        /// <summary>
        /// The words are fixed English strings in this stub, unlike DevExpress, which takes them
        /// from its accessibility localizer.
        /// </summary>
        protected virtual string GetString(AccStringId id)
        {
            switch (id)
            {
                case AccStringId.DropDownButton: return "Open";
                case AccStringId.SpinBox: return "Spin";
                case AccStringId.SpinUpButton: return "Up";
                case AccStringId.SpinDownButton: return "Down";
                case AccStringId.SpinLeftButton: return "Left";
                case AccStringId.SpinRightButton: return "Right";
                default: return id.ToString();
            }
        }
    }

    /// <summary>The accessible object of a whole control.</summary>
    public class BaseControlAccessible : BaseAccessible
    {
        public BaseControlAccessible(Control control) { Owner = control; }
    }

    /// <summary>The accessible object of a button part of a control.</summary>
    public class ButtonAccessible : BaseAccessible
    {
        public ButtonAccessible() { }
        protected override AccessibleRole GetRole() => AccessibleRole.PushButton;
    }
}

namespace DevExpress.CodeParser
{
    internal static class CodeParserNamespace { }
}
