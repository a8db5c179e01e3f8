/*
 * Switches an OpForm into and out of full screen display mode, moving one main control to fill the
 * form and shutting off the other controls. The public ChangeDisplayMode stores the main control
 * and branches on form.DisplayMode, so the caller must set that property first. The full screen
 * branch saves window state, location, size and border into fields that the normal branch later
 * restores, and a placeholder OpPanel keeps the main control's old slot. When the root view is an
 * IMdiContainer, a panel size handler keeps a top-level full screen form over the MDI panel.
 * Dispose detaches that handler and disposes the tooltip controller.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public class DisplayModeHelper : IDisposable
    {
        #region Private Fields

        OpForm form;

        /// <summary>
        /// Window properties saved on entering full screen and reapplied on return. Before any full
        /// screen switch they hold enum defaults (None, Normal).
        /// </summary>
        FormBorderStyle border;
        FormWindowState state;
        Point location;
        Size size;
        /// <summary>
        /// Set only when the main control had to be moved onto the form. It is cleared after the
        /// control is returned to it.
        /// </summary>
        Control previousMainControlParent;
        Control mainControl;
        /// <summary>
        /// Placeholder occupying the main control's old bounds in its old parent. Restore reads its
        /// Location and Size back, so it must exist before a switch to normal.
        /// </summary>
        Controls.OpPanel mainControlContainer;

        DevExpress.Utils.ToolTipController infoTooltipController;
        IMdiContainer mdiContainer;

        /// <summary>
        /// Makes the next MDI panel size change show the full screen tip. Showing the tip clears
        /// it.
        /// </summary>
        bool hintOnStart;

        #endregion

        #region Constructor

        public DisplayModeHelper(OpForm form)
        {
            this.form = form;

            // mdiContainer stays null without a view manager or when the root view is not an
            // IMdiContainer. The fitting code checks for null, but ShowSizeInfo reads its MdiPanel
            // directly.
            if (form.ViewManager != null)
            {
                mdiContainer = form.ViewManager.RootView as IMdiContainer;

                if (mdiContainer != null)
                {
                    mdiContainer.MdiPanelSizeChanged += mdiContainer_MdiPanelSizeChanged;
                }
            }

            InitializeInfoTooltip();
        }
                
        #endregion

        #region Public Methods

        public void ChangeDisplayMode(Control mainControl, Action notifyChange, bool changeWindowState)
        {
            this.mainControl = mainControl;
            ChangeDisplayMode(notifyChange, changeWindowState);
        }

        public void ShowSizeInfo()
        {
            // Half the width difference between window and client area is the side border. For
            // example, Width 816 and ClientSize.Width 800 give xOffset 8.
            int xOffset = (form.Width - form.ClientSize.Width) / 2;
            // The tip's x is the inner right edge, capped at the MDI panel's width minus the
            // form's left offset and a scrollbar, so it stays inside the visible panel.
            int right = Math.Min(form.Width - xOffset, mdiContainer.MdiPanel.Width - form.Left - SystemInformation.VerticalScrollBarWidth);
            // A negative y of one caption height places the point in the title bar, above the
            // client origin that PointToScreen measures from.
            Point pos = new Point(right, -form.CaptionHeight);

            var args = new DevExpress.Utils.SuperToolTipSetupArgs();
            args.Contents.Text = ViewResources.OpFormResources.SizeInfo;
            args.Contents.Icon = System.Drawing.SystemIcons.Information;

            var control = new DevExpress.Utils.SuperToolTip();
            control.Setup(args);

            var toolTipInfo = new DevExpress.Utils.ToolTipControlInfo();
            toolTipInfo.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            toolTipInfo.ToolTipLocation = DevExpress.Utils.ToolTipLocation.RightTop;
            toolTipInfo.SuperTip = control;
            toolTipInfo.Object = new object();
            toolTipInfo.ImmediateToolTip = true;

            toolTipInfo.ToolTipPosition = form.PointToScreen(pos);

            // Ten seconds. The setting stays on the shared controller, so later hints such as the
            // full screen tip use it too.
            infoTooltipController.AutoPopDelay = 10000;
            ShowHint(toolTipInfo);
        }

        #endregion

        #region Private Methods

        private void ChangeDisplayMode(Action action, bool changeWindowState)
        {
            if (form.DisplayMode == DisplayMode.FullScreen)
            {
                //Save properties of window
                state = form.RealWindowState;
                location = form.Location;
                size = form.Size;

                //Change controls positions before display mode switch
                action();

                // Only an MDI child is maximized here. A top-level form is instead fitted to the
                // MDI panel below.
                if (changeWindowState)
                {
                    if (form.IsMdiChild)
                    {
                        form.Maximize();
                    }
                }

                //If monitors configuration was changed while Fullscreen mode is On
                if (!form.IsMdiChild && form.WindowState != FormWindowState.Maximized)
                {
                    var frm = mdiContainer as System.Windows.Forms.Form;

                    if (mdiContainer != null && frm != null)
                    {
                        // The panel's position, shifted by its left and top padding, is converted
                        // to screen coordinates through the container form. For example, a panel
                        // at (0,50) with padding 2 gives client point (2,52).
                        var location = mdiContainer.MdiPanel.Location;
                        var newLocation = new Point(location.X + mdiContainer.MdiPanel.Padding.Left, location.Y + mdiContainer.MdiPanel.Padding.Top);

                        form.Location = frm.PointToScreen(newLocation);
                        form.Size = mdiContainer.MdiPanel.Size;
                    }
                }

                // Must follow the window resizing above, because the main control's new size is
                // computed from the form's current ClientSize.
                SwitchControlDisplayMode();

                //Prepare windows for fullscreen mode
                border = form.FormBorderStyle;
                // Resizable borders become their fixed counterparts so the full screen window
                // cannot be resized. Other styles are left unchanged and the saved value is
                // restored later.
                if (border == FormBorderStyle.Sizable)
                {
                    form.FormBorderStyle = FormBorderStyle.FixedSingle;
                }
                else if (border == FormBorderStyle.SizableToolWindow)
                {
                    form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                }

                // The tip is shown at once only for a form that was maximized. The flag below is
                // set either way, so the next panel size change shows it again.
                if (state == FormWindowState.Maximized)
                {
                    ShowFullScreenInfotip();
                }

                hintOnStart = true;
            }
            else
            {
                RestoreControlDisplayMode();

                // border is None until a full screen switch has saved it, so switching to normal
                // before that leaves the border unchanged.
                if (border != FormBorderStyle.None)
                {
                    form.FormBorderStyle = border;
                }

                if (changeWindowState)
                {
                    // Only Normal and Minimized are reapplied to an MDI child. A saved Maximized
                    // state needs no call because the child is already maximized.
                    if (form.IsMdiChild)
                    {
                        if (state == FormWindowState.Normal)
                        {
                            form.Restore();
                        }

                        if (state == FormWindowState.Minimized)
                        {
                            form.Minimize();
                        }
                    }
                }

                if (!form.IsMdiChild)
                {
                    if (changeWindowState)
                    {
                        form.WindowState = state;
                    }

                    // Manual start position makes Location take effect. A maximized form keeps its
                    // maximized bounds instead of the saved ones.
                    if (state != FormWindowState.Maximized)
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = location;
                        form.Size = size;
                    }
                }

                // Runs after restoring, the mirror of full screen where the callback runs before
                // the window changes.
                action();
            }
        }

        private void SwitchControlDisplayMode()
        {
            if (mainControl != null)
            {
                if (form.DisplayMode == DisplayMode.FullScreen)
                {
                    // Controls that implement IChangeableDisplayMode are told about the switch
                    // before being moved. Other controls are just moved.
                    var container = mainControl as Controls.IChangeableDisplayMode;

                    if (container != null)
                    {
                        container.DisplayMode = DisplayMode.FullScreen;
                    }
                    
                    // The placeholder takes the main control's parent, bounds and anchor. It holds
                    // the slot and records where the control goes back to.
                    this.mainControlContainer = new Controls.OpPanel();
                    this.mainControlContainer.Parent = mainControl.Parent;
                    this.mainControlContainer.Location = mainControl.Location;
                    this.mainControlContainer.Size = mainControl.Size;
                    this.mainControlContainer.Anchor = mainControl.Anchor;

                    if (mainControl.Parent != form)
                    {
                        previousMainControlParent = mainControl.Parent;
                        // Layout of the old parent is suspended around the reparenting and resumed
                        // after sizing, so it does not relayout mid-move.
                        previousMainControlParent.SuspendLayout();
                        mainControl.Parent = form;
                    }

                    // Top is the form's top padding plus the control's top margin, for example 4 +
                    // 3 gives y 7. Left uses the right margin as written.
                    var leftMargin = form.Padding.Left + mainControl.Margin.Right;
                    var topMargin = form.Padding.Top + mainControl.Margin.Top;
                    mainControl.Location = new Point(leftMargin, topMargin);
                    // For example, ClientSize 800×600 with form padding 4 on each side and control
                    // margins 3 on each side gives 786×586.
                    var height = form.ClientSize.Height - form.Padding.Top - form.Padding.Bottom - mainControl.Margin.Top - mainControl.Margin.Bottom;
                    var width = form.ClientSize.Width - form.Padding.Left - form.Padding.Right - mainControl.Margin.Right - mainControl.Margin.Left;
                    mainControl.Size = new System.Drawing.Size(width, height);

                    if (previousMainControlParent != null)
                    {
                        previousMainControlParent.ResumeLayout();
                    }

                    mainControl.BringToFront();
                    mainControl.Select();

                    // Only direct children of the form are affected, and the second lambda
                    // excludes the main control. Nested controls stay as they are.
                    form.Controls.Cast<Control>().ForEach(control => DisableControlInFullscreen(control, false), control => control != mainControl);
                }
            }
        }

        private void DisableControlInFullscreen(Control control, bool value)
        {
            // Both button types only lose the ability to take focus. Every other control is
            // disabled outright, and the same method with true undoes it.
            if (control is Controls.OpButton)
            {
                var button = (Controls.OpButton)control;
                button.AllowFocus = value;
            }
            else if (control is Controls.OpDropDownButton)
            {
                var dropDownButton = (Controls.OpDropDownButton)control;
                dropDownButton.AllowFocus = value;
            }
            else
            {
                control.Enabled = value;
            }
        }

        private void ShowFullScreenInfotip()
        {
            var positioningArgs = new DevExpress.Utils.ToolTipControlInfo();
            var contentArgs = new DevExpress.Utils.SuperToolTipSetupArgs();

            contentArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
            contentArgs.Contents.Text = ViewResources.CommonViewResources.FullScreenHtmlText;
            contentArgs.Contents.Icon = System.Drawing.SystemIcons.Information;

            positioningArgs.SuperTip = new DevExpress.Utils.SuperToolTip();
            positioningArgs.SuperTip.Setup(contentArgs);
            positioningArgs.Object = new object();
            positioningArgs.ImmediateToolTip = true;
            // Two thirds of the caption height above the client origin at x 0. For example,
            // CaptionHeight 30 gives y −20, inside the title bar at the left edge.
            var pos = new Point(0, -(2 * form.CaptionHeight) / 3);
            positioningArgs.ToolTipPosition = form.PointToScreen(pos);
            positioningArgs.ToolTipLocation = DevExpress.Utils.ToolTipLocation.RightBottom;

            ShowHint(positioningArgs);

            hintOnStart = false;
        }

        private void ShowHint(DevExpress.Utils.ToolTipControlInfo args)
        {
            infoTooltipController.ShowHint(args);
            //Hack for fixing ActiveControl property problem (DevExpress.Utils.ToolTipController)
            Helpers.ReflectionHelper.SetStaticField(typeof(DevExpress.Utils.ToolTipController), "activeController", null);
        }

        private void HideHint()
        {
            infoTooltipController.HideHint();
        }

        private void RestoreControlDisplayMode()
        {
            // Acts only when a main control was given and the form is already in Normal mode. The
            // steps reverse the full screen switch, re-enabling other controls first.
            if (mainControl != null)
            {
                if (form.DisplayMode == DisplayMode.Normal)
                {
                    HideHint();
                    
                    form.Controls.Cast<Control>().ForEach(control => DisableControlInFullscreen(control, true), control => control != mainControl);

                    if (previousMainControlParent != null)
                    {
                        previousMainControlParent.SuspendLayout();
                        mainControl.Parent = previousMainControlParent;
                    }

                    // Bounds come from the placeholder, which kept the main control's original
                    // location and size. The placeholder is then detached and disposed.
                    mainControl.Location = mainControlContainer.Location;
                    mainControl.Size = mainControlContainer.Size;

                    mainControlContainer.Parent = null;
                    mainControlContainer.Dispose();
                    mainControlContainer = null;

                    if (previousMainControlParent != null)
                    {
                        previousMainControlParent.ResumeLayout();
                        previousMainControlParent = null;
                    }
                    
                    var container = mainControl as Controls.IChangeableDisplayMode;

                    if (container != null)
                    {
                        container.DisplayMode = DisplayMode.Normal;
                    }

                    mainControl.BringToFront();
                    mainControl.Select();
                }
            }
        }

        private void InitializeInfoTooltip()
        {
            infoTooltipController = new DevExpress.Utils.ToolTipController();
            // Clicking the hint does not close it.
            infoTooltipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            infoTooltipController.AllowHtmlText = true;
        }

        #endregion

        #region Events

        void mdiContainer_MdiPanelSizeChanged(object sender, EventArgs e)
        {
            // Repeats the panel fitting from ChangeDisplayMode whenever the MDI panel resizes, so
            // a top-level full screen form keeps covering the panel, for example after a monitor
            // change.
            if (!form.IsMdiChild && form.DisplayMode == DisplayMode.FullScreen)
            {
                var frm = mdiContainer as System.Windows.Forms.Form;

                if (mdiContainer != null && frm != null)
                {
                    var location = mdiContainer.MdiPanel.Location;
                    var newLocation = new Point(location.X + mdiContainer.MdiPanel.Padding.Left, location.Y + mdiContainer.MdiPanel.Padding.Top);

                    form.Location = frm.PointToScreen(newLocation);
                    form.Size = mdiContainer.MdiPanel.Size;
                }
            }

            if (hintOnStart)
            {
                ShowFullScreenInfotip();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The null checks make a second Dispose call do nothing. Removing the handler stops
            // the container from calling back into a disposed helper.
            if (infoTooltipController != null)
            {
                infoTooltipController.Dispose();
                infoTooltipController = null;
            }

            if (mdiContainer != null)
            {
                mdiContainer.MdiPanelSizeChanged -= mdiContainer_MdiPanelSizeChanged;
                mdiContainer = null;
            }
        }

        #endregion
    }
}
