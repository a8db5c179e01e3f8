/*
 * Builds row styles for lists. Each style is a pair of DevExpress appearances, one for plain rows
 * and one for the focused row. Static properties build a new preset on every access. Each preset
 * sets colors, a font style, or colors from the current skin, and records which kind of style it
 * is. Apply merges the chosen appearance into the appearance a list is about to draw with, but
 * keeps that appearance's own font size.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls
{
    public partial class ListRowStyle
    {
        /// <summary>
        /// Appearance for rows that are not focused. Callers reach this live object through the
        /// Appearance property.
        /// </summary>
        private readonly AppearanceObject _appearance;
        /// <summary>
        /// Appearance for the focused row. With the single-argument constructor this is the same
        /// object as _appearance, so a change made through either property shows in both.
        /// </summary>
        private readonly AppearanceObject _focusedAppearance;

        /// <summary>
        /// Reads the process-wide default look and feel on every access, so the skin properties
        /// below follow whichever skin is active when a preset is built.
        /// </summary>
        private static UserLookAndFeel UserLookAndFeel { get { return UserLookAndFeel.Default; } }

        /// <summary>
        /// Skin whose Colors table supplies the skin-dependent presets FilterRow, EditedRow and
        /// ReadOnlyCell.
        /// </summary>
        private static Skin Skin { get { return CommonSkins.GetSkin(UserLookAndFeel); } }

        private static Skin GridSkin { get { return GridSkins.GetSkin(UserLookAndFeel); } }

        /// <summary>
        /// Tag set by most presets. FilterRow, EditedRow and ReadOnlyCell leave it at the enum's
        /// default value.
        /// </summary>
        internal RowStyleKind Type { get; set; }

        #region contructors
        /// <summary>
        /// A style with its own plain appearance and its own focused appearance.
        /// </summary>
        public ListRowStyle()
            : this(CreateAppearanceObject(), CreateAppearanceObject())
        {
        }

        /// <summary>
        /// Plain and focused rows share one appearance object. Any change through Appearance also
        /// changes FocusedAppearance.
        /// </summary>
        public ListRowStyle(AppearanceObject appearance)
        {
            _appearance = appearance;
            _focusedAppearance = appearance;
        }

        /// <summary>
        /// Keeps both references as given, without copying. Passing the same object twice works
        /// like the single-argument constructor.
        /// </summary>
        public ListRowStyle(AppearanceObject appearance, AppearanceObject focusedAppearance)
        {
            _appearance = appearance;
            _focusedAppearance = focusedAppearance;
        }

        /// <summary>
        /// Clones the library's empty appearance, so each style gets its own blank object to change
        /// and the shared empty instance is left as it is.
        /// </summary>
        static AppearanceObject CreateAppearanceObject()
        {
            AppearanceObject ap = (AppearanceObject)AppearanceObject.EmptyAppearance.Clone();
            return ap;
        }
        #endregion

        #region standard styles
        /// <summary>
        /// Built on one shared appearance, so the foreground color set here also applies when the
        /// row is focused.
        /// </summary>
        public static ListRowStyle Inactive { get { return new ListRowStyle(CreateAppearanceObject()) { Appearance = { ForeColor = Color.FromArgb(179, 179, 179) }, Type = RowStyleKind.InactiveStyle }; } }
        /// <summary>
        /// Uses a single shared appearance, so the two Font assignments below target the same
        /// object, and the foreground color also applies when focused.
        /// </summary>
        public static ListRowStyle InactiveBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle(CreateAppearanceObject());
                // Font is rebuilt from the current name and size because only the style changes.
                // For example, a 9pt regular font becomes a 9pt bold font of the same face.
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(179, 179, 179);
                result.Type = RowStyleKind.InactiveBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Uses two separate appearances, so plain and focused rows get different foreground
        /// colors.
        /// </summary>
        public static ListRowStyle Active { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(0x00, 0x80, 0x00) }, FocusedAppearance = { ForeColor = Color.FromArgb(0x00, 0xFF, 0x00) }, Type = RowStyleKind.ActiveStyle }; } }
        public static ListRowStyle ActiveBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(0x00, 0x80, 0x00);
                result.FocusedAppearance.ForeColor = Color.FromArgb(0x00, 0xFF, 0x00);
                result.Type = RowStyleKind.ActiveBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Under the WindowsXP look and feel the foreground color is set to Color.Empty, which
        /// leaves it unset in the plain appearance. Other looks keep the blank cloned appearance.
        /// </summary>
        public static ListRowStyle Normal
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                if (UserLookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP)
                { result.Appearance.ForeColor = Color.Empty; }
                result.Type = RowStyleKind.NormalStyle;
                return result;


            }
        }
        /// <summary>
        /// Same WindowsXP handling as Normal. FontStyleDelta adds Strikeout to the font style
        /// rather than replacing it with a new Font.
        /// </summary>
        public static ListRowStyle Strikeout
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                if (UserLookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP)
                { result.Appearance.ForeColor = Color.Empty; }
                result.Appearance.FontStyleDelta = FontStyle.Strikeout;
                result.Type = RowStyleKind.StrikeoutStyle;
                return result;
            }
        }
        /// <summary>
        /// Separate plain and focused appearances, each with its own foreground color. Executed
        /// below uses the same pair of colors.
        /// </summary>
        public static ListRowStyle Booked { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(0, 0, 255) }, FocusedAppearance = { ForeColor = Color.FromArgb(0, 255, 255) }, Type = RowStyleKind.BookedStyle }; } }
        /// <summary>
        /// Bold version of Booked. Both appearances get a bold font and the same colors as Booked.
        /// </summary>
        public static ListRowStyle BookedBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(0, 0, 255);
                result.FocusedAppearance.ForeColor = Color.FromArgb(0, 255, 255);
                result.Type = RowStyleKind.BookedBoldStyle;
                return result;
            }
        }
        public static ListRowStyle Executed { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(0, 0, 255) }, FocusedAppearance = { ForeColor = Color.FromArgb(0, 255, 255) }, Type = RowStyleKind.ExecutedStyle }; } }
        public static ListRowStyle ExecutedBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(0, 0, 255);
                result.FocusedAppearance.ForeColor = Color.FromArgb(0, 255, 255);
                result.Type = RowStyleKind.ExecutedBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Plain and focused rows get different colors, set on two separate appearances.
        /// </summary>
        public static ListRowStyle InBuffer { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(0, 128, 0) }, FocusedAppearance = { ForeColor = Color.FromArgb(0, 255, 0) }, Type = RowStyleKind.InBufferStyle }; } }
        public static ListRowStyle InBufferBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(0, 128, 0);
                result.FocusedAppearance.ForeColor = Color.FromArgb(0, 255, 0);
                result.Type = RowStyleKind.InBufferBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Plain and focused rows get different colors, set on two separate appearances.
        /// </summary>
        public static ListRowStyle Incomplete { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(135, 135, 135) }, FocusedAppearance = { ForeColor = Color.FromArgb(245, 190, 47) }, Type = RowStyleKind.IncompleteStyle }; } }
        public static ListRowStyle IncompleteBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(135, 135, 135);
                result.FocusedAppearance.ForeColor = Color.FromArgb(245, 190, 47);
                result.Type = RowStyleKind.IncompleteBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Sets the same color on both appearances, so focusing a row does not change its
        /// foreground color. Type is set to RowStyleKind.InBufferStyle.
        /// </summary>
        public static ListRowStyle Canceled { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(179, 179, 179) }, FocusedAppearance = { ForeColor = Color.FromArgb(179, 179, 179) }, Type = RowStyleKind.InBufferStyle }; } }
        /// <summary>
        /// Bold version of Canceled. Type is set to RowStyleKind.InBufferBoldStyle.
        /// </summary>
        public static ListRowStyle CanceledBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(179, 179, 179);
                result.FocusedAppearance.ForeColor = Color.FromArgb(179, 179, 179);
                result.Type = RowStyleKind.InBufferBoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Changes only the font style, to bold, in both appearances. Colors stay those of the
        /// cloned empty appearance.
        /// </summary>
        public static ListRowStyle Bold
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Type = RowStyleKind.BoldStyle;
                return result;
            }
        }
        /// <summary>
        /// Changes only the font style, to italic, in both appearances.
        /// </summary>
        public static ListRowStyle Italic
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Italic);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Italic);
                result.Type = RowStyleKind.ItalicStyle;
                return result;
            }
        }
        /// <summary>
        /// Italic in both appearances, with the same foreground color in each. Type is set to
        /// RowStyleKind.ItalicStyle.
        /// </summary>
        public static ListRowStyle InactiveItalic
        {
            get
            {
                ListRowStyle result = new ListRowStyle();
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Italic);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Italic);
                result.Appearance.ForeColor = Color.FromArgb(179, 179, 179);
                result.FocusedAppearance.ForeColor = Color.FromArgb(179, 179, 179);
                result.Type = RowStyleKind.ItalicStyle;
                return result;
            }
        }
        /// <summary>
        /// Takes the back color from the skin active at the moment of access. A style built before
        /// a skin change keeps the old color.
        /// </summary>
        public static ListRowStyle FilterRow { get { return new ListRowStyle() { Appearance = { BackColor = Skin.Colors[CommonColors.Control] } }; } }
        /// <summary>
        /// Sets only the border color, taken from the skin's Highlight color.
        /// </summary>
        public static ListRowStyle EditedRow { get { return new ListRowStyle() { Appearance = { BorderColor = Skin.Colors[CommonColors.Highlight] } }; } }
        /// <summary>
        /// Back color comes from the skin's DisabledControl color. No Type is set.
        /// </summary>
        public static ListRowStyle ReadOnlyCell { get { return new ListRowStyle() { Appearance = { BackColor = Skin.Colors[CommonColors.DisabledControl] } }; } }
        /// <summary>
        /// Same color on both appearances. Type is set to RowStyleKind.ActiveStyle.
        /// </summary>
        public static ListRowStyle Generated { get { return new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(255, 165, 0) }, FocusedAppearance = { ForeColor = Color.FromArgb(255, 165, 0) }, Type = RowStyleKind.ActiveStyle }; } }
        
        /// <summary>
        /// Plain rows use one color and the focused row uses another, on two separate appearances.
        /// </summary>
        public static ListRowStyle Disabled
        {
            get
            {
                ListRowStyle result=new ListRowStyle() { Appearance = { ForeColor = Color.FromArgb(179, 179, 179) }, FocusedAppearance = { ForeColor = Color.FromArgb(0x00, 0xFF, 0x00) }, Type = RowStyleKind.DisabledStyle };
               
                return result; 
            }
        
        }
        /// <summary>
        /// Shared single appearance, so the foreground color also applies to the focused row.
        /// </summary>
        public static ListRowStyle Alert { get { return new ListRowStyle(CreateAppearanceObject()) { Appearance = { ForeColor = Color.FromArgb(255, 0, 0) }, Type = RowStyleKind.Alert }; } }
        /// <summary>
        /// As with InactiveBold, the two Font lines act on one shared object.
        /// </summary>
        public static ListRowStyle AlertBold
        {
            get
            {
                ListRowStyle result = new ListRowStyle(CreateAppearanceObject());
                result.Appearance.Font = new Font(result.Appearance.Font.Name, result.Appearance.Font.Size, FontStyle.Bold);
                result.FocusedAppearance.Font = new Font(result.FocusedAppearance.Font.Name, result.FocusedAppearance.Font.Size, FontStyle.Bold);
                result.Appearance.ForeColor = Color.FromArgb(255, 0, 0);
                result.Type = RowStyleKind.AlerttBoldStyle;
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Saves the target's font size and merges this style's plain appearance into the target
        /// using the library's Combine. Then it rebuilds the font from the merged name and style
        /// with the saved size. For example, a 10pt target merged with a bold 8pt style ends up
        /// bold at 10pt. Reading Font.Size requires appearance.Font to be non-null.
        /// </summary>
        protected internal void Apply (AppearanceObject appearance)
        {
            var size = appearance.Font.Size; 
            // Merging first and restoring the size afterwards is the order that keeps the style
            // from changing the target's font size.
            appearance.Combine(Appearance);
            appearance.Font = new Font(appearance.Font.Name, size, appearance.Font.Style);
        }

        /// <summary>
        /// Chooses which appearance to merge. Rows that are not focused go through the one-argument
        /// Apply. The focused row merges FocusedAppearance with the same step that keeps the font
        /// size.
        /// </summary>
        protected internal void Apply (AppearanceObject appearance, bool isFocused)
        {
            if (!isFocused)
            {
                // Returns right after the plain merge so that FocusedAppearance is never combined
                // into a row that is not focused.
                Apply (appearance);
                return;
            }
            var size = appearance.Font.Size;
            appearance.Combine(FocusedAppearance);
            appearance.Font = new Font(appearance.Font.Name, size, appearance.Font.Style);
        }

        /// <summary>
        /// Returns the live appearance object, not a copy. Changing it changes this style, and for
        /// single-appearance styles it changes the focused appearance too.
        /// </summary>
        public AppearanceObject Appearance { get { return _appearance; } }
        /// <summary>
        /// The focused appearance that Apply uses when isFocused is true.
        /// </summary>
        public AppearanceObject FocusedAppearance { get { return _focusedAppearance; } }
    }
}
