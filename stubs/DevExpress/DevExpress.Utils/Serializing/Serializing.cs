// Stands in for DevExpress.Utils.Serializing: the attributes that mark layout-persisted properties (kept as metadata only).
using System;

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }

    [Flags]
    public enum XtraSerializationFlags { None = 0, DefaultValue = 1, UseAssign = 2, Cloneable = 4, Cloned = 8, Cached = 16, DeserializeCollectionItemBeforeCallSetIndex = 32, AutoScaleX = 64, AutoScaleY = 128, SuppressDefaultValue = 256, LoadOnly = 512 }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializablePropertyAttribute(int order) : this() { Order = order; }
        public XtraSerializablePropertyAttribute(bool useCollectionEditor) : this() { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags) : this(visibility) { Flags = flags; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags, int order) : this(visibility, flags) { Order = order; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem) : this(visibility) { UseCreateItem = useCreateItem; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem) : this(visibility, useCreateItem) { UseFindItem = useFindItem; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem, bool clearCollection) : this(visibility, useCreateItem, useFindItem) { ClearCollection = clearCollection; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem, bool clearCollection, int order) : this(visibility, useCreateItem, useFindItem, clearCollection) { Order = order; }

        public XtraSerializationVisibility Visibility { get; }
        public XtraSerializationFlags Flags { get; }
        public int Order { get; }
        public bool UseCreateItem { get; }
        public bool UseFindItem { get; }
        public bool ClearCollection { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id) { Id = id; }
        public int Id { get; }
    }

    public interface IXtraSerializable
    {
        void OnStartSerializing();
        void OnEndSerializing();
        void OnStartDeserializing(DevExpress.Utils.LayoutAllowEventArgs e);
        void OnEndDeserializing(string restoredVersion);
    }

    public partial class XtraItemEventArgs : EventArgs
    {
        public XtraItemEventArgs(object owner, object collection, object item) { Owner = owner; Collection = collection; Item = item; }
        public object Owner { get; }
        public object Collection { get; }
        public object Item { get; }
        public int Index { get; set; }
    }

    /// <summary>Base of the layout serializers the controls save/restore their layout with.</summary>
    public abstract partial class XtraSerializer
    {
    }

    public partial class XmlXtraSerializer : XtraSerializer { }
}

namespace DevExpress.Utils
{
    public partial class LayoutAllowEventArgs : EventArgs
    {
        public LayoutAllowEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
        public string PreviousVersion { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void LayoutAllowEventHandler(object sender, LayoutAllowEventArgs e);

    public partial class LayoutUpgradeEventArgs : EventArgs
    {
        public LayoutUpgradeEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
        public string PreviousVersion { get; }
        public object NewHiddenItems { get; set; }
    }
    public delegate void LayoutUpgradeEventHandler(object sender, LayoutUpgradeEventArgs e);
}
