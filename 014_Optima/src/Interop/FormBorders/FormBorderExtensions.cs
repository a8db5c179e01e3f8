/*
 * Extension methods that compute a form's frame and caption geometry from its border style, the
 * window style read through user32 and the system metrics, and decide which caption buttons it
 * shows. They also map DevExpress ObjectState flags to WinForms ButtonState. The methods keep no
 * state and read live system settings on every call.
 */
namespace Interop.FormBorders
{
    using DevExpress.Utils.Drawing;
    using Optima.Common.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    internal static partial class FormBorderExtensions
    {
        #region Fields (1) 

        /// <summary>
        /// Hot and Selected both map to Flat, so a state holding both still adds Flat only once.
        /// </summary>
        private static readonly IDictionary<ObjectState, ButtonState> buttonStateMap = new Dictionary<ObjectState, ButtonState>
        {
            [ObjectState.Disabled] = ButtonState.Inactive,
            [ObjectState.Hot] = ButtonState.Flat,
            [ObjectState.Selected] = ButtonState.Flat,
            [ObjectState.Pressed] = ButtonState.Pushed,
        };

        #endregion Fields 

        #region Methods (10) 

        // Public Methods (10) 

        public static Rectangle GetScreenBounds(this Form form) => form.Parent == null ? form.Bounds : form.Parent.RectangleToScreen(form.Bounds);

        public static Size GetBorderSize(this Form form)
        {
            var size = new Size();
            // GetWindowLongPtr is exported only by 64-bit user32, so a 32-bit process (IntPtr.Size
            // 4) reads the style through GetWindowLong. Either result is widened to long. Reading
            // form.Handle creates the window handle if it does not exist yet.
            var style = IntPtr.Size == 8 ? GetWindowLongPtr(form.Handle, WindowLongIndex.GWL_STYLE).ToInt64() : GetWindowLong32(form.Handle, WindowLongIndex.GWL_STYLE);
            var hasCaption = (style & 0x00C00000L) != 0;
            // At a BorderMultiplierFactor of 1, extra is 0 and only the base sizes count.
            var extra = SystemInformation.BorderMultiplierFactor - 1;
            var versionInfo = Environment.OSVersion;
            var visualStyles = versionInfo.Version.Major >= 6 && VisualStyleInformation.IsEnabledByUser;

            // Styles with no case, such as None, keep the empty size, so the result is 0x0.
            switch (form.FormBorderStyle)
            {
                case FormBorderStyle.FixedSingle:
                case FormBorderStyle.FixedDialog:
                case FormBorderStyle.FixedToolWindow:
                    size = SystemInformation.FixedFrameBorderSize;
                    break;
                case FormBorderStyle.Sizable:
                case FormBorderStyle.SizableToolWindow:
                    // Without visual styles the frame is built by hand: with FixedFrameBorderSize
                    // 3x3, BorderSize 1x1 and extra 0, a captioned window gets 4x4 and a
                    // captionless one 3x3.
                    if (visualStyles)
                        size = SystemInformation.FrameBorderSize;
                    else
                        size = SystemInformation.FixedFrameBorderSize + (hasCaption ? SystemInformation.BorderSize + new Size(extra, extra) : new Size(extra, extra));
                    break;
                case FormBorderStyle.Fixed3D:
                    size = SystemInformation.FixedFrameBorderSize + SystemInformation.Border3DSize;
                    break;
            }

            return size;
        }

        public static bool HasSizableBorder(this Form form) => form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.Fixed3D || form.FormBorderStyle == FormBorderStyle.FixedSingle;

        /// <summary>
        /// With a CaptionHeight of 23, a normal form gets 25.
        /// </summary>
        public static int GetCaptionHeight(this Form form) => form.FormBorderStyle == FormBorderStyle.SizableToolWindow || form.FormBorderStyle == FormBorderStyle.FixedToolWindow ? SystemInformation.ToolWindowCaptionHeight + 1 : SystemInformation.CaptionHeight + 2;

        /// <summary>
        /// The rectangle starts at the form's own origin, so it is in window coordinates, not
        /// screen coordinates.
        /// </summary>
        public static Rectangle GetCaptionRectangle(this Form form) => new Rectangle(Point.Empty, new Size(form.Width, form.GetCaptionHeight()));

        public static Size GetToolWindowCaptionButtonSize(this Form form) => SystemInformation.ToolWindowCaptionButtonSize;

        /// <summary>
        /// Tool-window styles never report min/max buttons, even with MaximizeBox or MinimizeBox
        /// set.
        /// </summary>
        public static bool HasMinMaxButtons(this Form form) => (form.MaximizeBox || form.MinimizeBox) && form.FormBorderStyle != FormBorderStyle.SizableToolWindow && form.FormBorderStyle != FormBorderStyle.FixedToolWindow;

        public static bool ShowsCaptionButtons(this Form form) => form.HasMinMaxButtons();

        public static bool HasHelpButton(this Form form) => form.HelpButton;

        /// <summary>
        /// Starts from Normal and ORs in the mapped value for each map key that
        /// EnumHelper.ContainsFlag finds in state; for example, Disabled|Pressed gives
        /// Inactive|Pushed.
        /// </summary>
        public static ButtonState ToButtonState(this ObjectState state) => buttonStateMap.Aggregate(ButtonState.Normal, (s, kvp) => EnumHelper.ContainsFlag(state, kvp.Key) ? s | kvp.Value : s);

        #endregion Methods 

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr", SetLastError = true)]
        public static extern IntPtr GetWindowLongPtr(IntPtr p0, FormBorderExtensions.WindowLongIndex p1);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private static extern int GetWindowLong32(IntPtr p0, FormBorderExtensions.WindowLongIndex p1);
    }
}
