/*
 * Draws and handles extra caption buttons in a form's non-client frame by subclassing the form's
 * native window. WndProc first routes non-client mouse and hit-test messages to handlers, which
 * may swallow them before the base window sees them. After base handling, it repaints the custom
 * buttons over the frame or recalculates their bounds on size and position changes. The Pressed
 * and Hovered properties hold the shared interaction state, and each change of either triggers a
 * non-client invalidate. Nothing happens until the form is visible, is not in the WindowsXP
 * look-and-feel style, and has fired AfterLoad.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpForm = Optima.Common.View.WinForms.OpForm;
using WinApi = Optima.Common.View.WinForms.WinApi;
using OpFormCaptionCustomButtonSkinPainter = Optima.Common.View.WinForms.Controls.OpFormCaptionCustomButtonSkinPainter;
using OpFormCustomCaptionButton = Optima.Common.View.WinForms.Controls.OpFormCustomCaptionButton;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    using DevExpress.LookAndFeel;
    using DevExpress.Skins.XtraForm;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using FormFrameMetrics;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using D = DevExpress.Utils.Drawing;
    using Optima.Common.Helpers;

    /// <summary>
    /// Custom button bounds are in window coordinates, relative to the form's outer window
    /// rectangle, and every mouse point is converted to that space before it is compared with them.
    /// </summary>
    public class OpFormNativeWindowPainter : ControlNativeWindow
    {
        private readonly OpForm form;
        private readonly OpFormCustomCaptionButtonCollection customCaptionButtons;
        private FormCaptionButton pressedButton;
        private FormCaptionButton hoveredButton;
        private readonly OpFormCaptionCustomButtonSkinPainter skinPainter;
        /// <summary>
        /// Holds the four standard buttons in right-to-left order (Close, Maximize, Minimize, Help)
        /// so that the custom buttons can be placed to their left and tooltips can be suppressed
        /// over them.
        /// </summary>
        private FormCaptionButtonCollection preCalcedButtons;
        private bool invalidateIsLocked;

        public OpFormNativeWindowPainter(OpForm form, OpFormCustomCaptionButtonCollection customCaptionButtons)
            : base(form)
        {
            this.pressedButton = null;
            this.hoveredButton = null;
            this.invalidateIsLocked = false;
            this.skinPainter = new OpFormCaptionCustomButtonSkinPainter(form.LookAndFeel);
            // A change to the custom button collection only triggers a repaint here; new bounds
            // are computed on the next size or position message.
            customCaptionButtons.CollectionChanged += this.OnCaptionButtons_CollectionChanged;
            this.CreatePreCalcedButtons();

            this.form = form;
            this.customCaptionButtons = customCaptionButtons;

            // Activation changes are watched so that the frame, and each button's Inactive state,
            // is redrawn when the form gains or loses focus.
            form.Activated += this.OnFormActivationChanged;
            form.Deactivate += this.OnFormActivationChanged;
            form.Disposed += this.OnFormDisposed;
        }

        private void OnCaptionButtons_CollectionChanged(object sender, EventArgs e)
        {
            this.InvalidateNonClient();
        }

        private void CreatePreCalcedButtons()
        {
            this.preCalcedButtons = new FormCaptionButtonCollection(null);
            this.preCalcedButtons.Add(new FormCaptionButton(FormCaptionButtonKind.Close));
            this.preCalcedButtons.Add(new FormCaptionButton(FormCaptionButtonKind.Maximize));
            this.preCalcedButtons.Add(new FormCaptionButton(FormCaptionButtonKind.Minimize));
            this.preCalcedButtons.Add(new FormCaptionButton(FormCaptionButtonKind.Help));
        }

        /// <summary>
        /// Detaches only the form events; the handlers here no longer run once the form is
        /// disposed.
        /// </summary>
        private void OnFormDisposed(object sender, EventArgs e)
        {
            this.form.Activated -= this.OnFormActivationChanged;
            this.form.Deactivate -= this.OnFormActivationChanged;
            this.form.Disposed -= this.OnFormDisposed;
        }

        private void OnFormActivationChanged(object sender, EventArgs e)
        {
            if (this.Form.IsCustomized)
            {
                this.InvalidateNonClient();
            }
        }

        /// <summary>
        /// When this is false, WndProc passes every message straight to the base window and paints
        /// nothing.
        /// </summary>
        public bool Enabled
        {
            get { return this.form.Visible && (this.form.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.WindowsXP); }
        }

        public bool Active
        {
            get { return this.form.IsActive; }
        }

        /// <summary>
        /// Skips the call when the painter is disabled or the form has not fired AfterLoad yet. The
        /// lock makes any nested call made while InvalidateNC runs return at once, so one
        /// invalidate cannot start another.
        /// </summary>
        private void InvalidateNonClient()
        {
            if (!this.Enabled || !this.form.AfterLoadFired || this.invalidateIsLocked)
                return;
            this.invalidateIsLocked = true;
            try
            {
                FormPainter.InvalidateNC(this.form);
            }
            finally
            {
                this.invalidateIsLocked = false;
            }
        }

        /// <summary>
        /// Hot needs an active form and the hover; Pressed also needs the hover. For example, on an
        /// active form a button that is both hovered and pressed gets Hot|Pressed. If the pointer
        /// leaves a pressed button, it gets Normal. On an inactive form every button is Normal.
        /// </summary>
        private void UpdateButtonState(OpFormCustomCaptionButton button)
        {
            ObjectState state = ObjectState.Normal;
            button.Inactive = !this.Active;
            if (!button.Inactive && button == this.Hovered)
            {
                state |= ObjectState.Hot;
                if (button == this.Pressed)
                    state |= ObjectState.Pressed;
            }
            button.State = state;
        }

        /// <summary>
        /// Assigning the same button again does nothing, so the frequent mouse-move assignments
        /// repaint only on an actual change.
        /// </summary>
        private FormCaptionButton Pressed
        {
            get { return this.pressedButton; }
            set
            {
                if (this.Pressed != value)
                {
                    this.pressedButton = value;
                    this.InvalidateNonClient();
                }
            }
        }

        private FormCaptionButton Hovered
        {
            get { return this.hoveredButton; }
            set
            {
                if (this.Hovered != value)
                {
                    this.hoveredButton = value;
                    this.InvalidateNonClient();
                }
            }
        }

        protected OpForm Form
        {
            get { return this.form; }
        }

        protected IEnumerable<OpFormCustomCaptionButton> CustomCaptionButtons
        {
            get { return this.customCaptionButtons; }
        }

        /// <summary>
        /// Input messages are handled before the base call, so a handler can swallow them. Paint
        /// and bounds messages are handled after it, so the custom buttons are drawn over the frame
        /// that the base window has just painted.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            bool handled = false;
            if (this.Enabled)
            {
                WinApi.WindowsMessages winMessage = (WinApi.WindowsMessages)m.Msg;
                switch (winMessage)
                {
                    case WinApi.WindowsMessages.WM_NCLBUTTONDOWN:
                        // A press on a custom button is reported as handled and is kept from the
                        // base window, so the caption does not start a drag or a system action.
                        if (this.WNM_NCLBUTTONDOWN(this.GetMouseEventArgs(m)))
                        {
                            m.Result = new IntPtr(1);
                            handled = true;
                        }
                        break;
                    case WinApi.WindowsMessages.WM_NCMOUSEMOVE:
                        this.WM_NCMOUSEMOVE(this.GetMouseEventArgs(m));
                        break;
                    case WinApi.WindowsMessages.WM_NCLBUTTONUP:
                        handled = this.WM_NCLBUTTONUP(this.GetMouseEventArgs(m));
                        break;
                    case WinApi.WindowsMessages.WM_NCMOUSELEAVE:
                        this.WM_NCMOUSELEAVE();
                        break;
                    // Capture moving to a window other than this form ends the interaction, and it
                    // is treated like the pointer leaving the frame.
                    case WinApi.WindowsMessages.WM_CAPTURECHANGED:
                        if (m.LParam != this.form.Handle)
                        {
                            this.WM_NCMOUSELEAVE();
                        }
                        break;
                    case WinApi.WindowsMessages.WM_NCLBUTTONDBLCLK:
                        // Swallowing a double-click over a custom button stops the default caption
                        // double-click behaviour for that button.
                        handled = this.WM_NCLBUTTONDBLCLK(this.GetMouseEventArgs(m));
                        break;
                    case WinApi.WindowsMessages.WM_NCRBUTTONUP:
                        this.WM_NCRBUTTONUP(this.GetMouseEventArgs(m));
                        break;
                    case WinApi.WindowsMessages.WM_NCHITTEST:
                        handled = this.WM_NCHITTEST(ref m);
                        break;
                }
            }
            if (!handled)
            {
                base.WndProc(ref m);
            }
            if (this.Enabled)
            {
                WinApi.WindowsMessages winMessage = (WinApi.WindowsMessages)m.Msg;
                switch (winMessage)
                {
                    case WinApi.WindowsMessages.WM_SETTEXT:
                    case WinApi.WindowsMessages.WM_NCPAINT:
                    case WinApi.WindowsMessages.WM_NCACTIVATE:
                        this.OnNcPaint(m);
                        break;
                    // WM_SIZE and WM_WINDOWPOSCHANGED both recompute layout, because either one
                    // can move the caption area.
                    case WinApi.WindowsMessages.WM_SIZE:
                        this.OnBoundsChanged(m);
                        break;
                    case WinApi.WindowsMessages.WM_WINDOWPOSCHANGED:
                        this.OnBoundsChanged(m);
                        break;
                }
            }
        }

        private void OnNcPaint(Message message)
        {
            if (this.Enabled && this.form.WindowState != FormWindowState.Minimized)
            {
                this.WmNcPaint(message);
            }
        }

        /// <summary>
        /// The device context is released in the finally block, so it is freed even if painting
        /// throws.
        /// </summary>
        private void WmNcPaint(Message message)
        {
            IntPtr handle = this.GetDC(message);
            try
            {
                using (GraphicsCache cache = new GraphicsCache(Graphics.FromHdc(handle)))
                {
                    this.PaintCustomCaptionButtons(cache);
                }
            }
            finally
            {
                DevExpress.Utils.Drawing.Helpers.NativeMethods.ReleaseDC(this.Form.Handle, handle);
            }
        }

        /// <summary>
        /// Buttons are refreshed first, so state follows the current hover and activation. Buttons
        /// with empty bounds (hidden ones) are skipped. Each painted button is then excluded from
        /// the clip, so later buttons in the loop cannot draw over it.
        /// </summary>
        private void PaintCustomCaptionButtons(GraphicsCache cache)
        {
            foreach (OpFormCustomCaptionButton button in this.CustomCaptionButtons)
            {
                this.UpdateButtonState(button);
                if (!button.Bounds.IsEmpty)
                {
                    this.PaintCustomCaptionButton(cache, button);
                    cache.ClipInfo.ExcludeClip(button.Bounds);
                }
            }
        }

        /// <summary>
        /// Without visual styles, a classic caption button face is drawn and the image is placed
        /// one pixel above the top of the bounds. A disabled state draws the image greyed.
        /// </summary>
        private void PaintCustomCaptionButton(GraphicsCache cache, OpFormCustomCaptionButton button)
        {
            if (UseVisualStyles())
            {
                ObjectPainter.DrawObject(cache, this.skinPainter, button);
            }
            else
            {
                ControlPaint.DrawCaptionButton(cache.Graphics, button.Bounds, CaptionButton.Minimize,
                    this.GetButtonState(button.State));

                if (button.Image != null)
                {
                    if (EnumHelper.ContainsFlag(button.State, D.ObjectState.Disabled))
                    {
                        ControlPaint.DrawImageDisabled(cache.Graphics, button.Image, button.Bounds.X,
                            button.Bounds.Y - 1, Color.Transparent);
                    }
                    else
                    {
                        cache.Graphics.DrawImage(button.Image, button.Bounds.X, button.Bounds.Y - 1);
                    }
                }
            }
        }

        private static bool UseVisualStyles()
        {
            return Application.RenderWithVisualStyles;
        }

        /// <summary>
        /// Only Disabled and Pressed are mapped; Hot has no classic equivalent and is dropped.
        /// </summary>
        private ButtonState GetButtonState(ObjectState state)
        {
            ButtonState res = ButtonState.Normal;
            if (EnumHelper.ContainsFlag(state, ObjectState.Disabled))
            {
                res |= ButtonState.Inactive;
            }
            if (EnumHelper.ContainsFlag(state, ObjectState.Pressed))
            {
                res |= ButtonState.Pushed;
            }
            return res;
        }

        /// <summary>
        /// Messages other than the one tested here get the plain window DC. For that message,
        /// GetDCEx is used, and when WParam is not 1 a new region is built from the region handle
        /// passed in WParam to limit drawing.
        /// </summary>
        public IntPtr GetDC(Message msg)
        {
            if (msg.Msg != 133)
            {
                return DevExpress.Utils.Drawing.Helpers.NativeMethods.GetWindowDC(this.Form.Handle);
            }
            int flags = 0x200013;
            IntPtr wndRgn = IntPtr.Zero;
            if (msg.WParam.ToInt32() != 1)
            {
                flags |= 0x80;
                wndRgn = DevExpress.Utils.Drawing.Helpers.NativeMethods.CreateRectRgn(0, 0, 1, 1);
                DevExpress.Utils.Drawing.Helpers.NativeMethods.CombineRgn(wndRgn, msg.WParam, IntPtr.Zero, 5);
            }
            return DevExpress.Utils.Drawing.Helpers.NativeMethods.GetDCEx(this.Form.Handle, wndRgn, flags);
        }

        /// <summary>
        /// Starts a press only over a custom button; a press anywhere else clears any earlier
        /// press.
        /// </summary>
        private bool WNM_NCLBUTTONDOWN(MouseEventArgs e)
        {
            FormCaptionButton button = this.FindCustomButton(e.Location);
            if (button != null)
            {
                this.Pressed = button;
                return true;
            }
            this.Pressed = null;
            return false;
        }

        private void WM_NCMOUSEMOVE(MouseEventArgs e)
        {
            FormCaptionButton button = this.FindCustomButton(e.Location);
            // Pressed is kept only while the left button is held, so returning to the pressed
            // button re-presses it.
            if (Control.MouseButtons != MouseButtons.Left)
                this.Pressed = null;
            this.Hovered = button;
            this.UpdateToolTip(e);
        }

        private void UpdateToolTip(MouseEventArgs e)
        {
            ToolTipControlInfo toolTipInfo = this.GetToolTipInfo(e);
            if (toolTipInfo != null)
            {
                ToolTipController.DefaultController.ShowHint(toolTipInfo);
            }
            else
            {
                ToolTipController.DefaultController.HideHint();
            }
        }

        /// <summary>
        /// Over a standard caption button there is no tooltip, and the hint is hidden. Over a
        /// custom button, its ToolTip text is shown. Elsewhere the form itself is the tooltip
        /// object. In both of those cases, empty text falls back to the form's caption text.
        /// </summary>
        private ToolTipControlInfo GetToolTipInfo(MouseEventArgs e)
        {
            FormCaptionButton formButton = this.preCalcedButtons.GetButton(e);
            OpFormCustomCaptionButton customButton = this.customCaptionButtons.GetButton(e);
            string toolTipText = null;
            object toolTipInfo = this.form;
            if (formButton != null)
            {
                toolTipInfo = null;
            }
            else if (customButton != null)
            {
                toolTipText = customButton.ToolTip;
                toolTipInfo = customButton;
            }
            if (toolTipInfo != null)
            {
                if (string.IsNullOrEmpty(toolTipText))
                {
                    toolTipText = this.form.Text;
                }
                return new ToolTipControlInfo(toolTipInfo, toolTipText);
            }
            return null;
        }

        private void WM_NCMOUSELEAVE()
        {
            this.Pressed = null;
            this.Hovered = null;
            ToolTipController.DefaultController.HideHint();
        }

        /// <summary>
        /// A click fires only when the release lands on the same button that received the press, so
        /// pressing, dragging off and releasing cancels it. The button under the pointer stays
        /// hovered after the release.
        /// </summary>
        private bool WM_NCLBUTTONUP(MouseEventArgs e)
        {
            bool result = false;
            OpFormCustomCaptionButton button = this.FindCustomButton(e.Location);
            if ((button != null) && (this.Pressed == button))
            {
                result = true;
                button.OnClick();
            }
            this.Pressed = null;
            this.Hovered = button;
            return result;
        }

        private bool WM_NCLBUTTONDBLCLK(MouseEventArgs e)
        {
            return this.customCaptionButtons.GetButton(e) != null;
        }

        /// <summary>
        /// A right-click release shows the system menu only in the caption area and only when it is
        /// not over a custom button.
        /// </summary>
        private void WM_NCRBUTTONUP(MouseEventArgs e)
        {
            if ((this.FindCustomButton(e.Location) == null) &&
                FormFrameExtensions.GetCaptionBounds(this.Form).Contains(e.Location))
            {
                this.ShowSystemMenu(Control.MousePosition);
            }
        }

        /// <summary>
        /// The menu is opened at the given screen point, and the chosen command is posted back to
        /// the form as a message, so it is handled after the menu closes. This always returns true.
        /// </summary>
        protected bool ShowSystemMenu(Point pt)
        {
            IntPtr cmd = D.Helpers.NativeMethods.TrackPopupMenu(OpForm.GetSystemMenu(this.Form.Handle, false), 256, pt.X, pt.Y, 0, this.Form.Handle, IntPtr.Zero);
            D.Helpers.NativeMethods.PostMessage(this.Form.Handle, 274, cmd, IntPtr.Zero);
            return true;
        }

        /// <summary>
        /// LParam holds screen coordinates, so the form's screen bounds are subtracted to get a
        /// window-relative point. Over a custom button a fixed result code is returned, and the
        /// base hit test is skipped.
        /// </summary>
        private bool WM_NCHITTEST(ref Message msg)
        {
            Point point = new Point(unchecked((int)msg.LParam.ToInt64()));
            Rectangle bounds = FormFrameExtensions.GetScreenBounds(this.Form);
            Point formPoint = new Point(point.X - bounds.X, point.Y - bounds.Y);
            FormCaptionButton button = this.FindCustomButton(formPoint);
            if (button != null)
            {
                msg.Result = new IntPtr(2);
                return true;
            }
            return false;
        }

        private void OnBoundsChanged(Message m)
        {
            if (this.CalcCaptionButtons())
            {
                this.InvalidateNonClient();
            }
        }

        /// <summary>
        /// Lays out the standard buttons leftward from the caption's right edge, then places the
        /// visible custom buttons beyond them. For example, take a caption right edge of 500,
        /// border width 4, button width 20 and three visible standard buttons with no Help button.
        /// Close starts at 472 and the next button at 450 (an extra 2 after the first). The third
        /// starts at 430, and custom buttons begin at 408 (an extra 2 after the last). This returns
        /// true only when some custom button's bounds changed.
        /// </summary>
        private bool CalcCaptionButtons()
        {
            int buttonWidth = 2;
            Rectangle bounds = FormFrameExtensions.GetCaptionBounds(this.Form);
            Size borderSize = FormFrameExtensions.GetBorderSize(this.Form);
            Size buttonSize = FormFrameExtensions.GetToolWindowButtonSize(this.Form);
            Size stepSize = FormFrameExtensions.DefaultStepSize;
            Size captionButtonSize = buttonSize + stepSize;
            Rectangle buttonsBounds = new Rectangle(bounds.Right - buttonSize.Width - (2 * borderSize.Width),
                bounds.Top + borderSize.Height + 2, buttonSize.Width, buttonSize.Height);
            // Close is always counted, and each of the three checks adds one more, for one to four
            // buttons, which matches the four entries in preCalcedButtons.
            int visibleButtons = 1 + (FormFrameExtensions.CanShowCaptionButtons(this.Form) ? 1 : 0) +
                                 (FormFrameExtensions.HasVisibleCaptionButtons(this.Form) ? 1 : 0) +
                                 (FormFrameExtensions.HasHelpButton(this.Form) ? 1 : 0);
            for (int i = 0; i < visibleButtons; ++i)
            {
                this.preCalcedButtons[i].Bounds = buttonsBounds;
                buttonsBounds.X -= buttonSize.Width;
                // An extra gap of buttonWidth follows the first and the last standard button. It
                // also follows the second-to-last one when both the caption buttons and the Help
                // button are present.
                if ((i == 0) || (i == (visibleButtons - 1)) || (((i == (visibleButtons - 2)) && 
                    FormFrameExtensions.HasVisibleCaptionButtons(this.Form)) && FormFrameExtensions.HasHelpButton(this.Form)))
                {
                    buttonsBounds.X -= buttonWidth;
                }
            }
            bool recalced = false;
            foreach (OpFormCustomCaptionButton button in this.CustomCaptionButtons)
            {
                Rectangle recalcedBounds = button.Bounds;
                if (button.Visible)
                {
                    button.Bounds = buttonsBounds;
                    buttonsBounds.X -= captionButtonSize.Width;
                }
                else
                {
                    // Hidden buttons get empty bounds, so hit tests and painting never match them.
                    button.Bounds = Rectangle.Empty;
                }
                recalced |= recalcedBounds != button.Bounds;
            }
            return recalced;
        }

        /// <summary>
        /// When bounds overlap, the first button in collection order wins.
        /// </summary>
        private OpFormCustomCaptionButton FindCustomButton(Point formPoint)
        {
            return CustomCaptionButtons.FirstOrDefault(button => button.Bounds.Contains(formPoint));
        }

        /// <summary>
        /// Bit 1 of WParam maps to Left and bit 2 to Right. The point is converted to window
        /// coordinates, and the click count and wheel delta are fixed at 1 and 0.
        /// </summary>
        private MouseEventArgs GetMouseEventArgs(Message message)
        {
            int w = message.WParam.ToInt32();
            MouseButtons buttons = MouseButtons.None;
            if ((w & 0x0001) != 0)
            {
                buttons |= MouseButtons.Left;
            }
            if ((w & 0x0002) != 0)
            {
                buttons |= MouseButtons.Right;
            }
            Point point = this.GetPoint(message.LParam);
            return new MouseEventArgs(buttons, 1, point.X, point.Y, 0);
        }

        private Point GetPoint(IntPtr dwPoint)
        {
            // Point(int) splits the value into signed 16-bit halves, so negative multi-monitor
            // coordinates survive. Only the low 32 bits are taken, so a 64-bit value does not
            // throw.
            Point point = new Point(unchecked((int)dwPoint.ToInt64()));
            return this.ToWindowPoint(point);
        }

        /// <summary>
        /// For example, a screen point of (1030, 215) with a window rectangle whose top-left is
        /// (1000, 200) becomes (30, 15).
        /// </summary>
        private Point ToWindowPoint(Point point)
        {
            Point res = point;
            D.Helpers.NativeMethods.RECT formRect = this.GetFormWindowRect();
            res.X -= formRect.Left;
            res.Y -= formRect.Top;
            return res;
        }

        private DevExpress.Utils.Drawing.Helpers.NativeMethods.RECT GetFormWindowRect()
        {
            D.Helpers.NativeMethods.RECT formRect;
            formRect = new D.Helpers.NativeMethods.RECT();
            D.Helpers.NativeMethods.GetWindowRect(this.Handle, ref formRect);
            return formRect;
        }
    }
}
