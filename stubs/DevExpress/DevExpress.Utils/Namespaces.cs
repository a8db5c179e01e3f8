// Stands in for small DevExpress.Utils namespaces the screens import (behaviors, object editors, designers, hooks, frames).
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Holds the behaviors (drag-drop, snapping...) attached to controls; the stand-in keeps none.</summary>
    public partial class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) : this() { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Editors
{
    /// <summary>Design-time editor of object-valued properties (no designer in the stand-in).</summary>
    public partial class UIObjectEditor : UITypeEditor { }
    /// <summary>Design-time editor of a flags enum property (no designer in the stand-in).</summary>
    public partial class AttributesEditor : UITypeEditor { }
    public partial class ObjectEditorTypeConverter : TypeConverter { }
}

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public partial class ImageListAttribute : Attribute
    {
        public ImageListAttribute(string imageListName) { ImageListName = imageListName; }
        public string ImageListName { get; }
    }
    public partial class ImageIndexesEditor : UITypeEditor { }
    public partial class DXImageEditor : UITypeEditor { }
}

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Control PopupWindow { get; }
        bool AllowMouseClick(Control control, System.Drawing.Point mousePosition);
        void ClosePopup();
        bool SuppressCloseOnOuterClick { get; }
    }

    /// <summary>Hooks the window messages of a control (each hook sees them before the control does).</summary>
    public static partial class Hook
    {
        public delegate void MsgEventHandler(object sender, ref Message msg);

        public static class ControlWndHook
        {
            private sealed class Window : NativeWindow
            {
                private readonly Control control;
                internal readonly System.Collections.Generic.List<MsgEventHandler> Before = new System.Collections.Generic.List<MsgEventHandler>();
                internal readonly System.Collections.Generic.List<MsgEventHandler> After = new System.Collections.Generic.List<MsgEventHandler>();
                public Window(Control control)
                {
                    this.control = control;
                    if (control.IsHandleCreated) AssignHandle(control.Handle);
                    control.HandleCreated += (s, e) => AssignHandle(control.Handle);
                    control.HandleDestroyed += (s, e) => ReleaseHandle();
                }
                protected override void WndProc(ref Message m)
                {
                    foreach (var h in Before.ToArray()) h(control, ref m);
                    base.WndProc(ref m);
                    foreach (var h in After.ToArray()) h(control, ref m);
                }
            }
            private static readonly System.Collections.Generic.Dictionary<Control, Window> windows = new System.Collections.Generic.Dictionary<Control, Window>();

            public static void AddHook(Control control, MsgEventHandler before, MsgEventHandler after)
            {
                if (control == null) return;
                if (!windows.TryGetValue(control, out var w)) windows[control] = w = new Window(control);
                if (before != null) w.Before.Add(before);
                if (after != null) w.After.Add(after);
            }
            public static void RemoveHook(Control control, MsgEventHandler before, MsgEventHandler after)
            {
                if (control == null || !windows.TryGetValue(control, out var w)) return;
                if (before != null) w.Before.Remove(before);
                if (after != null) w.After.Remove(after);
            }
        }
    }
}

namespace DevExpress.Utils.Commands
{
    public interface ICommandAwareControl<T> { }
    public interface ICommandAwareControl { }
}

namespace DevExpress.Utils.Controls
{
    public enum NeedKeyType { Default, Enter, Escape, Tab, Arrows }

    /// <summary>Text of an options object: its browsable properties whose values differ from their defaults, as "Name = value" pairs.</summary>
    public static class OptionsHelper
    {
        public static string GetObjectText(object obj)
        {
            if (obj == null) return string.Empty;
            var parts = new System.Collections.Generic.List<string>();
            foreach (System.ComponentModel.PropertyDescriptor p in System.ComponentModel.TypeDescriptor.GetProperties(obj))
                if (p.IsBrowsable && p.ShouldSerializeValue(obj)) parts.Add(p.Name + " = " + p.Converter.ConvertToString(p.GetValue(obj)));
            return string.Join(", ", parts);
        }
    }
}

namespace DevExpress.Utils.Frames { internal static class FramesNamespace { } }
namespace DevExpress.Utils.Extensions { internal static class ExtensionsNamespace { } }
namespace DevExpress.Utils.Text { internal static class TextNamespace { } }
namespace DevExpress.Utils.About { internal static class AboutNamespace { } }
namespace DevExpress.Utils.DPI { internal static class DpiNamespace { } }
namespace DevExpress.Utils.Internal { internal static class InternalNamespace { } }
namespace DevExpress.Utils.KeyboardHandler { internal static class KeyboardHandlerNamespace { } }
namespace DevExpress.Utils.Layout { internal static class LayoutNamespace { } }
namespace DevExpress.Utils.Layout.Painters { internal static class PaintersNamespace { } }
namespace DevExpress.Utils.PropertyGridTools { internal static class PropertyGridToolsNamespace { } }
namespace DevExpress.Utils.ViewInfo { internal static class ViewInfoNamespace { } }
namespace DevExpress.Utils.Window { internal static class WindowNamespace { } }
namespace DevExpress.Utils.Serializing.Helpers { internal static class HelpersNamespace { } }
