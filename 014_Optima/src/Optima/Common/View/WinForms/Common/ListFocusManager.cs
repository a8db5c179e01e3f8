/*
 * Locks keyboard and mouse input on a form while a validation callback keeps failing, so that
 * focus stays in one chosen control. LockFocuseMove gathers every control of the owning OpForm
 * that lies outside the locked control, marks the form, and attaches global mouse and keyboard
 * hooks. Each hook handler asks IsFocusable whether its target is one of those outside controls
 * while validate returns false, and swallows the input if so. UnockFocuseMove detaches the hooks
 * and clears the gathered list. Dispose unregisters the handlers and disposes both hooks.
 */
using Keyboard;
using MouseHooks;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Hooks;
using Optima.Common.View.WinForms.Settings.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class ListFocusManager : IDisposable
    {
        #region Fields

        private readonly MouseHook mouseHook;

        private readonly KeyboardHook keyboardHook;

        /// <summary>
        /// Outside controls gathered at lock time. It is null while unlocked or when no OpForm was
        /// found, and IsFocusable then returns false for every target.
        /// </summary>
        private ICollection<Control> controls;

        private readonly Control lockedControl;

        private bool isLocked;

        /// <summary>
        /// Null when the control is not on an OpForm, in which case no controls are gathered and
        /// nothing gets blocked.
        /// </summary>
        private readonly OpForm form;

        /// <summary>
        /// Run on each hooked event whose target is an outside control. Input is blocked only while
        /// it returns false; when it is null, nothing is blocked.
        /// </summary>
        private readonly Func<bool> validate;

        #endregion

        #region Constructor

        public ListFocusManager(Control control, Func<bool> validate)
        {
            mouseHook = new MouseHook();

            keyboardHook = new KeyboardHook();

            lockedControl = control;

            this.validate = validate;

            // FindForm runs once, here, so the control must already be placed on its form when the
            // manager is built.
            this.form = control.FindForm() as OpForm;

            // Registering the handlers does not start the hooks. They receive events only between
            // Attach in LockFocuseMove and Detach in UnockFocuseMove.
            mouseHook.AddMouseDoubleClick(HookMouseDoubleClick);
            mouseHook.AddMouseDown(HookMouseLeftDown);
            mouseHook.AddMouseUp(HookMouseLeftUp);

            keyboardHook.AddKeyDown(HookKeyDown);
            keyboardHook.AddKeyUp(HookKeyUp);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Locks focus movement. No control that is not readonly can be selected. No actions will take place.
        /// </summary>
        public void LockFocuseMove()
        {
            // Repeated lock calls do nothing, and so does a null locked control.
            if (!isLocked)
            {
                if (lockedControl != null)
                {
                    isLocked = true;

                    if (form != null)
                    {
                        //Set up locked control as active control of a form
                        ((ContainerControl)form).ActiveControl = lockedControl;

                        //Cause the form to redraw to remove invalid appearance of controls
                        ((Control)form).Refresh();

                        form.IsFocusMoveLocked = true;

                        var traverse = new ControlRecursiveTraverser((Control)form);

                        // Control.ContainsControl is true only for descendants, so lockedControl
                        // itself passes this filter; IsFocusable excludes it separately.
                        controls = traverse.FindAll(x => lockedControl.ContainsControl(x) == false, true);
                    }

                    //Attach hooks
                    mouseHook.Attach();

                    keyboardHook.Attach();
                }
            }
        }

        /// <summary>
        /// Allow focus to be moved alongside all the controls again.
        /// </summary>
        public void UnockFocuseMove()
        {
            if (isLocked)
            {
                isLocked = false;

                if (form != null)
                    form.IsFocusMoveLocked = false;                      

                //Unhook
                mouseHook.Detach();

                keyboardHook.Detach();

                controls = null;
            }
        }

        private void HookKeyDown(object sender, KeyEventArgs e)
        {
            if (isLocked)
            {
                var focusedControl = FocusFinder.GetFocusedControl();
                
                // An outside control holds focus while validation fails, so every key is
                // swallowed.
                if (IsFocusable(focusedControl))
                {
                    e.Handled = true;
                }
                else
                {
                    // Keys pressed in other windows pass through. Inside this form, only the
                    // combinations in ContainShortCut are swallowed.
                    if (focusedControl != null && form != null && focusedControl.FindForm() == form)
                    {
                        e.Handled = ContainShortCut(e);
                    }
                }
            }
        }

        private void HookKeyUp(object sender, KeyEventArgs e)
        {
            if (isLocked)
            {
                var focusedControl = FocusFinder.GetFocusedControl();

                if (IsFocusable(focusedControl))
                {
                    e.Handled = true;
                }
                else
                {
                    if (focusedControl != null && form != null && focusedControl.FindForm() == form)
                    {
                        e.Handled = ContainShortCut(e);
                    }
                }
            }
        }

        private void HookMouseLeftDown(object sender, MouseHookEventArgs e)
        {
            if (isLocked && IsFocusable(e.Control))
            {
                var focusedControl = FocusFinder.GetFocusedControl();

                // If the control that has focus is not blocked and the click point lies inside its
                // display rectangle, a native left press is sent at that point. The hooked press
                // is still swallowed.
                if (focusedControl != null && focusedControl.RectangleToScreen(focusedControl.DisplayRectangle).Contains(e.Location) && IsFocusable(focusedControl) == false)
                    mouse_event((uint)MouseEventLeftDown, e.Location.X, e.Location.Y, 0, UIntPtr.Zero);

                e.Handled = true;
            }
        }

        private void HookMouseLeftUp(object sender, MouseHookEventArgs e)
        {
            if (isLocked && IsFocusable(e.Control))
            {
                var focusedControl = FocusFinder.GetFocusedControl();

                // Unlike the press handler, the hooked release is swallowed only when no native
                // release is sent.
                if (focusedControl != null && focusedControl.RectangleToScreen(focusedControl.DisplayRectangle).Contains(e.Location) && IsFocusable(focusedControl) == false)
                    mouse_event((uint)MouseEventLeftUp, e.Location.X, e.Location.Y, 0, UIntPtr.Zero);
                else
                    e.Handled = true;
            }
        }

        private void HookMouseDoubleClick(object sender, MouseHookEventArgs e)
        {
            if (isLocked && IsFocusable(e.Control))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// True means the target must be blocked: it is not the locked control, it is in the
        /// gathered list, and validate returns false. For example, when validate returns false and
        /// the target is a gathered button, the result is true and the input is dropped.
        /// </summary>
        private bool IsFocusable(Control target)
        {
            if (validate != null && target != null)
            {
                if (target == lockedControl)
                    return false;

                if (controls != null && controls.Contains(target))
                {
                    var valid = validate.Invoke();

                    return !valid;
                }
            }

            return false;
        }

        /// <summary>
        /// True when KeyData is one of the listed combinations.
        /// </summary>
        private bool ContainShortCut(KeyEventArgs target)
        {
            return target.KeyData.In(
                Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.LButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.LButton | Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.LButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Alt,
                Keys.RButton | Keys.ShiftKey | Keys.Alt,
                Keys.Menu);
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Only the hooks are released here. isLocked and the form's IsFocusMoveLocked flag are
        /// cleared by UnockFocuseMove alone.
        /// </summary>
        public void Dispose()
        {
            if (keyboardHook != null)
            {
                keyboardHook.RemoveKeyDown(HookKeyDown);
                keyboardHook.RemoveKeyUp(HookKeyUp);
                keyboardHook.Dispose();
            }

            if (mouseHook != null)
            {
                mouseHook.RemoveMouseDoubleClick(HookMouseDoubleClick);
                mouseHook.RemoveMouseDown(HookMouseLeftDown);
                mouseHook.Dispose();
            }
        }

        #endregion

        #region Native

        /// <summary>
        /// Win32 mouse_event flags for a left button press and release, cast to uint at the call
        /// sites.
        /// </summary>
        private const long MouseEventLeftDown = 0x0002;

        private const long MouseEventLeftUp = 0x0004;

        /// <summary>
        /// user32 mouse_event puts a synthetic mouse event into the system input stream, which the
        /// hooks then see as well.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, int dx, int dy, uint cButtons, UIntPtr dwExtraInfo);
            
        #endregion
    }
}
