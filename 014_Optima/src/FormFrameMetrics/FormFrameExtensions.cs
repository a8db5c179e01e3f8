/*
 * Works out a WinForms form's window frame metrics from system settings: its bounds in screen
 * coordinates, border thickness per FormBorderStyle, caption height and bounds, and whether
 * minimize/maximize or help buttons apply. GetBorderSize reads the native window style through the
 * user32 GetWindowLong import and also checks the OS major version and whether the user has visual
 * styles turned on. ObjectState values from DevExpress are turned into WinForms ButtonState flags
 * through a fixed lookup table. No state is shared, so the methods can be called in any order.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils.Drawing;
using Optima.Common.Helpers;

namespace FormFrameMetrics
{
    internal static partial class FormFrameExtensions
    {
        #region GetWindowLong & Co.

        /// <summary>
        /// Caption bit of the native window style, tested against the GWL_STYLE value in
        /// GetBorderSize.
        /// </summary>
        private const int WS_CAPTION = 0x00C00000;

        /// <summary>
        /// Reads a 32-bit window value; GetBorderSize passes form.Handle, which makes WinForms
        /// create the window handle if it does not yet exist.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, WindowLongIndex nIndex);

        #endregion

        /// <summary>
        /// Returns the bounds of the form. If parent form is set then the bounds will be relative to the parent form.
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static Rectangle GetScreenBounds(this Form form)
        {
            // A parented form's Bounds are in the parent's client coordinates, so
            // RectangleToScreen converts them; a top-level form's Bounds are already in screen
            // coordinates.
            return form.Parent != null ? form.Parent.RectangleToScreen(form.Bounds) : form.Bounds;
        }

        public static Size GetBorderSize(this Form form)
        {
            // Stays (0,0) for FormBorderStyle.None, because no case below matches it.
            var borderSize = new Size(0, 0);

            var style = GetWindowLong(form.Handle, WindowLongIndex.GWL_STYLE);
            // True when the caption bit is set; only the unthemed sizable branch reads it.
            var haveSizingBorder = (style & WS_CAPTION) != 0;

            // Extra thickness from the border multiplier, e.g. a factor of 1 gives 0 and a factor
            // of 3 gives 2.
            var dw = SystemInformation.BorderMultiplierFactor - 1;

            var osInfo = Environment.OSVersion;
            // Themed sizing applies only on OS major version 6 or later with visual styles enabled
            // by the user.
            var isThemingEnanled = osInfo.Version.Major >= 6 && VisualStyleInformation.IsEnabledByUser;

            switch (form.FormBorderStyle)
            {
                // Dialog style border.
                case FormBorderStyle.FixedDialog:
                case FormBorderStyle.FixedSingle:
                case FormBorderStyle.FixedToolWindow:
                    borderSize = SystemInformation.FixedFrameBorderSize;
                    break;

                // Sizable 3-D border.
                case FormBorderStyle.Sizable:
                    // Small window border.
                case FormBorderStyle.SizableToolWindow:
                    if (isThemingEnanled)
                    {
                        borderSize = SystemInformation.FrameBorderSize; // For themed apps use only this
                    }
                    else
                    {
                        // Unthemed: fixed frame plus dw, plus the plain border when the caption
                        // bit is set, e.g. fixed (3,3) + border (1,1) + dw 0 gives (4,4).
                        borderSize = SystemInformation.FixedFrameBorderSize +
                                     (haveSizingBorder
                                          ? SystemInformation.BorderSize + new Size(dw, dw)
                                          : new Size(dw, dw));
                    }
                    break;

                // Fixed 3D border.
                case FormBorderStyle.Fixed3D:
                    borderSize = SystemInformation.FixedFrameBorderSize + SystemInformation.Border3DSize;
                    break;
            }

            return borderSize;
        }

        public static bool HasFixedBorder(this Form form)
        {
            // True for Sizable, Fixed3D and FixedSingle; false for FixedDialog, both tool window
            // styles and None.
            return (form.FormBorderStyle == FormBorderStyle.Sizable ||
                form.FormBorderStyle == FormBorderStyle.Fixed3D ||
                form.FormBorderStyle == FormBorderStyle.FixedSingle);
        }

        public static int GetCaptionHeight(this Form form)
        {
            // Tool windows add one pixel to the tool caption height, other styles add two, e.g.
            // CaptionHeight 23 gives 25.
            return (form.FormBorderStyle == FormBorderStyle.SizableToolWindow ||
                    form.FormBorderStyle == FormBorderStyle.FixedToolWindow) ?
                    SystemInformation.ToolWindowCaptionHeight + 1 : SystemInformation.CaptionHeight + 2;
        }

        public static Rectangle GetCaptionBounds(this Form form)
        {
            // Origin (0,0), so the rectangle is in form coordinates and spans the full form width.
            return new Rectangle(Point.Empty, new Size(form.Width, form.GetCaptionHeight()));
        }

        public static Size DefaultStepSize
        {
            // A new one-unit horizontal size on every read.
            get { return new Size(1, 0); }
        }

        public static Size GetToolWindowButtonSize(this Form form)
        {
            // The form argument is not used; every form gets the same system size.
            return SystemInformation.ToolWindowCaptionButtonSize;
        }

        #region Styles

        public static bool CanShowCaptionButtons(this Form form)
        {
            // Tool window styles never report caption buttons, even with MinimizeBox or
            // MaximizeBox set.
            return (form.MaximizeBox || form.MinimizeBox) &&
                form.FormBorderStyle != FormBorderStyle.SizableToolWindow &&
                form.FormBorderStyle != FormBorderStyle.FixedToolWindow;
        }
        public static bool HasVisibleCaptionButtons(this Form form)
        {
            // Returns the same result as CanShowCaptionButtons.
            return form.CanShowCaptionButtons();
        }
        public static bool HasHelpButton(this Form form)
        {
            return form.HelpButton;
        }

        #endregion

        #region DevExpress.Utils.Drawing.ObjectState dependent

        /// <summary>
        /// Hot and Selected both map to Flat; states not listed add nothing.
        /// </summary>
        private static readonly System.Collections.Generic.IDictionary<DevExpress.Utils.Drawing.ObjectState, ButtonState> _ButtonState =
                new System.Collections.Generic.Dictionary<DevExpress.Utils.Drawing.ObjectState, ButtonState>()
                    {
                        {ObjectState.Disabled, ButtonState.Inactive},
                        {ObjectState.Hot, ButtonState.Flat},
                        {ObjectState.Selected, ButtonState.Flat},
                        {ObjectState.Pressed, ButtonState.Pushed}
                    };

        public static ButtonState ToButtonState(this ObjectState source)
        {
            // Starts from Normal and ORs in the mapped value for each key flag present in source,
            // e.g. Hot|Pressed gives Flat|Pushed; a state with none of the keys stays Normal.
            return _ButtonState.Aggregate(ButtonState.Normal,
                (s, kvp) => source.ContainsFlag(kvp.Key) ? s | kvp.Value : s);
        }

        #endregion
    }
}
