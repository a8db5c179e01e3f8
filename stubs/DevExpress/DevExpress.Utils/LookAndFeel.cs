// Stands in for DevExpress.LookAndFeel: the look-and-feel settings the screens set and read (no skin engine: values are kept).
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin, Office2016 }

    public interface ISupportLookAndFeel
    {
        bool IgnoreChildren { get; }
        UserLookAndFeel LookAndFeel { get; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class UserLookAndFeel : IDisposable
    {
        private static DefaultLookAndFeel defaultHolder;
        private static UserLookAndFeel defaultLookAndFeel;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private string skinName = "DevExpress Style";
        private bool useDefault = true, useWindowsXPTheme;
        private readonly object owner;

        public UserLookAndFeel(object owner) { this.owner = owner; }

        public static UserLookAndFeel Default => defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeelDefault());

        public object OwnerControl => owner;
        public UserLookAndFeel ParentLookAndFeel { get; set; }
        public bool UseDefaultLookAndFeel { get => useDefault; set { if (useDefault == value) return; useDefault = value; OnStyleChanged(); } }
        public bool UseWindowsXPTheme { get => useWindowsXPTheme; set { useWindowsXPTheme = value; OnStyleChanged(); } }
        public LookAndFeelStyle Style { get => style; set { if (style == value) return; style = value; useDefault = false; OnStyleChanged(); } }
        public string SkinName { get => skinName; set { if (skinName == value) return; skinName = value; useDefault = false; OnStyleChanged(); } }
        public string ActiveSkinName => ActiveLookAndFeel.skinName;
        public UserLookAndFeel ActiveLookAndFeel => useDefault && this != Default ? (ParentLookAndFeel ?? Default).ActiveLookAndFeel : this;

        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                var active = ActiveLookAndFeel;
                if (active.useWindowsXPTheme) return ActiveLookAndFeelStyle.WindowsXP;
                switch (active.style)
                {
                    case LookAndFeelStyle.Flat: return ActiveLookAndFeelStyle.Flat;
                    case LookAndFeelStyle.UltraFlat: return ActiveLookAndFeelStyle.UltraFlat;
                    case LookAndFeelStyle.Style3D: return ActiveLookAndFeelStyle.Style3D;
                    case LookAndFeelStyle.Office2003: return ActiveLookAndFeelStyle.Office2003;
                    default: return ActiveLookAndFeelStyle.Skin;
                }
            }
        }

        public event EventHandler StyleChanged;

        protected virtual void OnStyleChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);

        public void SetSkinStyle(string skinName) { this.skinName = skinName; style = LookAndFeelStyle.Skin; useDefault = false; OnStyleChanged(); }
        /// <summary>
        /// The palette name is ignored in this stub, unlike DevExpress, which applies that palette
        /// to a vector skin; only the skin name is kept.
        /// </summary>
        public void SetSkinStyle(string skinName, string paletteName) => SetSkinStyle(skinName);
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel)
        {
            this.style = style; this.useWindowsXPTheme = useWindowsXPTheme; useDefault = useDefaultLookAndFeel; OnStyleChanged();
        }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName)
        {
            this.skinName = skinName; SetStyle(style, useWindowsXPTheme, useDefaultLookAndFeel);
        }
        public void SetDefaultStyle() => SetStyle(LookAndFeelStyle.Skin, false, true);
        public void SetFlatStyle() => SetStyle(LookAndFeelStyle.Flat, false, false);
        public void SetUltraFlatStyle() => SetStyle(LookAndFeelStyle.UltraFlat, false, false);
        public void SetStyle3D() => SetStyle(LookAndFeelStyle.Style3D, false, false);
        public void SetOffice2003Style() => SetStyle(LookAndFeelStyle.Office2003, false, false);
        public void SetWindowsXPStyle() => SetStyle(LookAndFeelStyle.Flat, true, false);

        public virtual void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            style = source.style; skinName = source.skinName; useDefault = source.useDefault; useWindowsXPTheme = source.useWindowsXPTheme;
            OnStyleChanged();
        }
        public void Reset() => SetStyle(LookAndFeelStyle.Skin, false, true);
        public bool ShouldSerialize() => !useDefault;
        public virtual void Dispose() { }
        public override string ToString() => ActiveStyle == ActiveLookAndFeelStyle.Skin ? ActiveSkinName : ActiveStyle.ToString();

        internal static void SetDefaultHolder(DefaultLookAndFeel holder) => defaultHolder = holder;
    }

    /// <summary>A component that sets the application's default look and feel.</summary>
    public partial class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { UserLookAndFeel.SetDefaultHolder(this); }
        public DefaultLookAndFeel(IContainer container) : this() { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }

    public static partial class ControlLookAndFeelExtensions
    {
        /// <summary>The look and feel a control is painted with (its own, else the default).</summary>
        public static UserLookAndFeel GetActiveLookAndFeel(this System.Windows.Forms.Control control)
        {
            for (var c = control; c != null; c = c.Parent)
                if (c is ISupportLookAndFeel s && s.LookAndFeel != null) return s.LookAndFeel.ActiveLookAndFeel;
            return UserLookAndFeel.Default;
        }
    }

    public static partial class LookAndFeelHelper
    {
        public static UserLookAndFeel GetActiveLookAndFeel(UserLookAndFeel lookAndFeel) => (lookAndFeel ?? UserLookAndFeel.Default).ActiveLookAndFeel;
        /// <summary>The system colour as the active look shows it (no skins: the colour itself).</summary>
        public static System.Drawing.Color GetSystemColor(UserLookAndFeel lookAndFeel, System.Drawing.Color color) => color;
    }
}

namespace DevExpress.LookAndFeel.Design
{
    internal static class DesignNamespace { }
}
