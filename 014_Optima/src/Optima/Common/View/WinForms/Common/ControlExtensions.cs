/*
 * Extension helpers for WinForms and DevExpress controls. They cover focus and caret placement,
 * moving data-binding values between controls and sources across a control tree, forcing bindings
 * to start on controls that have no handle yet, walking child controls, and size and margin
 * arithmetic. They also handle ancestor lookup, dotted customization paths, read-only tooltip
 * suffixes, status messages and control styles. Static delegate fields, built once by reflection
 * when the class initializes, reach private or protected members of Binding and Control.
 * WriteDataBindingValue and ReadDataBindingValue recurse down the tree and call PushDataBindings
 * or RefreshDataBindings on each control. Those route every binding through
 * HandleAfterBindingComplete, which defers the write or read while the binding is inside its own
 * completion step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTab;
using Optima.Common.Helpers;
using Optima.Common.Proxy;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Designer.Panels;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Common
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Identity factor: Scale with it returns the size unchanged, and Descale accepts it
        /// because neither component is zero.
        /// </summary>
        public static readonly SizeF StandardScale = new SizeF(1, 1);

        private const System.Reflection.BindingFlags NonPublicInstance =
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

        /// <summary>
        /// Compiled getter for Binding's private inOnBindingComplete flag; it returns a boxed value
        /// that HandleAfterBindingComplete casts to bool. When the field is absent, the lambda
        /// reports false, so every read and write runs immediately.
        /// </summary>
        private static readonly GetHandler GetOnBindingCompleteHandler =
            typeof (Binding).GetField("inOnBindingComplete", NonPublicInstance) == null
                ? (GetHandler) (binding => false) // Mono's Binding keeps no such flag and never defers
                : DynamicMethodCompiler.CreateGetHandler(typeof (Binding),
                    ReflectionHelper.GetFieldInfo(typeof (Binding), "inOnBindingComplete"));

        /// <summary>
        /// Open-instance delegate to Control's non-public CreateControl(bool); the first argument
        /// is the target control. The fallback ignores the flag and calls the public parameterless
        /// overload.
        /// </summary>
        private static readonly Action<Control, bool> CreateControlMethod =
            typeof (Control).GetMethod("CreateControl", NonPublicInstance, null, new[] {typeof (bool)}, null) == null
                ? (control, ignoreVisible) => control.CreateControl() // Mono has only the public CreateControl
                : (Action<Control, bool>)
                    Delegate.CreateDelegate(typeof (Action<Control, bool>),
                        ReflectionHelper.GetMethodInfo(typeof (Control), "CreateControl", typeof (bool)));

        // Mono's WinForms names Binding's check Check.
        private static readonly Action<Binding> CheckBindingMethod =
            (Action<Binding>)
                Delegate.CreateDelegate(typeof (Action<Binding>),
                    ReflectionHelper.GetMethodInfo(typeof (Binding),
                        typeof (Binding).GetMethod("CheckBinding", NonPublicInstance) != null ? "CheckBinding" : "Check"));

        /// <summary>
        /// Called by ForceInitializeBinding after the check step, so a binding that was skipped at
        /// creation is marked as binding.
        /// </summary>
        private static readonly Action<Binding> UpdateIsBindingMethod =
            (Action<Binding>)
                Delegate.CreateDelegate(typeof (Action<Binding>),
                    ReflectionHelper.GetMethodInfo(typeof (Binding), "UpdateIsBinding"));

        /// <summary>
        /// GetStyle and SetStyle are protected on Control; these open delegates let GetControlStyle
        /// and SetControlStyle call them on any control from outside.
        /// </summary>
        private static readonly Func<Control, ControlStyles, bool> GetStyleMethod =
            (Func<Control, ControlStyles, bool>)
                Delegate.CreateDelegate(typeof (Func<Control, ControlStyles, bool>),
                    ReflectionHelper.GetMethodInfo(typeof (Control), "GetStyle", typeof (ControlStyles)));

        private static readonly Action<Control, ControlStyles, bool> SetStyleMethod =
            (Action<Control, ControlStyles, bool>)
                Delegate.CreateDelegate(typeof (Action<Control, ControlStyles, bool>),
                    ReflectionHelper.GetMethodInfo(typeof (Control), "SetStyle",
                        typeof (ControlStyles), typeof (bool)));

        /// <summary>
        /// A null control is ignored. Every other control gets focus, but only text editors that
        /// are not grid lookup editors also get the caret moved past the last character.
        /// </summary>
        public static void SelectSettingCursorAtEnd(this Control control)
        {
            if (control != null)
            {
                control.Select();
                var textEdit = control as TextEdit;
                if (textEdit != null && !(control is GridLookUpEdit))
                {
                    textEdit.SelectionStart = textEdit.Text.Length;
                }
            }
        }

        /// <summary>
        /// Same filtering as SelectSettingCursorAtEnd, but the whole text is selected instead of
        /// placing the caret.
        /// </summary>
        public static void SelectSelectingText(this Control control)
        {
            if (control != null)
            {
                control.Select();
                var textEdit = control as TextEdit;
                if (textEdit != null && !(control is GridLookUpEdit))
                {
                    textEdit.SelectAll();
                }
            }
        }

        public static void WriteDataBindingValue(this Control control)
        {
            WriteDataBindingValue(control, false);
        }

        /// <summary>
        /// Pre-order walk: the control's own bindings are pushed before its children's.
        /// disableRecursion does not stop the descent into children; it is passed down and only
        /// makes each binding write at once instead of going through the deferral. In design mode
        /// nothing is written.
        /// </summary>
        public static void WriteDataBindingValue(this Control control, bool disableRecursion)
        {
            if (DesignModeCheck.DesignMode)
            {
                return;
            }

            PushDataBindings(control, disableRecursion);
            foreach (var item in control.Controls.OfType<Control>())
            {
                WriteDataBindingValue(item, disableRecursion);
            }
        }

        public static void ReadDataBindingValue(this Control control)
        {
            ReadDataBindingValue(control, false);
        }

        /// <summary>
        /// Mirrors WriteDataBindingValue, but it reads values from the sources into the controls,
        /// parent first, then children.
        /// </summary>
        public static void ReadDataBindingValue(this Control control, bool disableRecursion)
        {
            if (DesignModeCheck.DesignMode)
            {
                return;
            }

            RefreshDataBindings(control, disableRecursion);

            foreach (var item in control.Controls.OfType<Control>())
            {
                ReadDataBindingValue(item, disableRecursion);
            }
        }

        public static void RefreshDataBindings(this Control control)
        {
            RefreshDataBindings(control, false);
        }

        /// <summary>
        /// Each binding is read at once when disableRecursion is true. Otherwise
        /// HandleAfterBindingComplete decides whether to read now or later. The lambda captures the
        /// per-iteration binding variable, so a deferred read targets the binding it was created
        /// for.
        /// </summary>
        public static void RefreshDataBindings(this Control control, bool disableRecursion)
        {
            IEnumerator enumerator = control.DataBindings.GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    var binding = (Binding) enumerator.Current;

                    if (disableRecursion)
                    {
                        binding.ReadValue();
                    }
                    else
                    {
                        HandleAfterBindingComplete(control, binding, () => binding.ReadValue(),
                            ReadValueAfterBindingComplete);
                    }
                }
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself before acting, so one subscription causes one
        /// read. The read is posted with BeginInvoke on the bound control, so it runs after the
        /// current completion notification returns. This needs the control to have a handle.
        /// </summary>
        private static void ReadValueAfterBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            var bindingView = (IBindingView) sender;
            bindingView.AfterBindingComplete -= ReadValueAfterBindingComplete;
            e.Binding.Control.BeginInvoke(new Action(() => e.Binding.ReadValue()));
        }

        public static void PushDataBindings(this Control control)
        {
            PushDataBindings(control, false);
        }

        public static void PushDataBindings(this Control control, bool disableRecursion)
        {
            IEnumerator enumerator = control.DataBindings.GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    var binding = (Binding) enumerator.Current;

                    if (disableRecursion)
                    {
                        binding.WriteValue();
                    }
                    else
                    { 
                        HandleAfterBindingComplete(control, binding, () => binding.WriteValue(),
                            WriteValueAfterBindingComplete);
                    }
                }
            }
        }

        /// <summary>
        /// Write counterpart of ReadValueAfterBindingComplete, with the same one-shot removal and
        /// posting through BeginInvoke.
        /// </summary>
        private static void WriteValueAfterBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            var bindingView = (IBindingView) sender;
            bindingView.AfterBindingComplete -= WriteValueAfterBindingComplete;
            e.Binding.Control.BeginInvoke(new Action(() => e.Binding.WriteValue()));
        }

        /// <summary>
        /// When the binding is not completing, the action runs synchronously. When it is completing
        /// and the source is an IBindingView, the handler is subscribed instead, and action is not
        /// used; the handler repeats the read or write through e.Binding. With any other source,
        /// the action is posted to the control's message queue.
        /// </summary>
        private static void HandleAfterBindingComplete(Control control, Binding binding, Action action,
            BindingCompleteEventHandler handler)
        {
            if ((bool) GetOnBindingCompleteHandler(binding))
            {
                var bindingView = binding.DataSource as IBindingView;
                if (bindingView != null)
                {
                    bindingView.AfterBindingComplete += handler;
                }
                else
                {
                    control.BeginInvoke(action);
                }
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Always sets e.Cancel, even when no binding uses a BindingSource. Distinct makes a source
        /// shared by several bindings get CancelEdit only once; bindings to other kinds of source
        /// are left alone.
        /// </summary>
        public static void CancelBindings(this Control control, CancelEventArgs e)
        {
            e.Cancel = true;
            foreach (
                var item in
                    control.DataBindings.OfType<Binding>()
                        .Select(b => b.DataSource)
                        .OfType<BindingSource>()
                        .Distinct())
            {
                item.CancelEdit();
            }
        }

        /// <summary>
        /// Does nothing when the control already exists. If creation does not succeed, the bindings
        /// are not touched. Only bindings that are not yet binding and whose update mode is not
        /// Never are checked and then marked, in that order.
        /// </summary>
        public static void ForceInitializeBinding(this Control control)
        {
            if (!control.Created)
            {
                CreateControlMethod(control, true);

                if (control.Created)
                {
                    control.DataBindings.Cast<Binding>().ForEach(binding =>
                    {
                        if (!binding.IsBinding && binding.ControlUpdateMode != ControlUpdateMode.Never)
                        {
                            CheckBindingMethod(binding);
                            UpdateIsBindingMethod(binding);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Treats visible children as laid out in a row: widths plus horizontal margins are summed,
        /// and the tallest height plus vertical margin wins. Example: 100x20 with margin 3 on all
        /// sides and 50x30 with no margin give 106+50=156 wide and max(26,30)=30 high. Because
        /// Control.Visible is false whenever an ancestor is hidden, a hidden container yields
        /// Size.Empty.
        /// </summary>
        public static Size GetVisibleChildrenSize(this Control control)
        {
            Size result = Size.Empty;

            foreach (Control item in control.Controls)
            {
                if (item.Visible)
                {
                    result.Height = Math.Max(result.Height, item.Height + item.Margin.Vertical);
                    result.Width += item.Width + item.Margin.Horizontal;
                }
            }

            return result;
        }

        /// <summary>
        /// Depth-first search over all descendants. A control never counts as containing itself,
        /// and a null child returns false.
        /// </summary>
        public static bool ContainsControl(this Control control, Control childControl)
        {
            if (!ReferenceEquals(control, childControl))
            {
                if (childControl != null)
                {
                    foreach (var item in control.Controls.OfType<Control>())
                    {
                        if (ReferenceEquals(item, childControl))
                        {
                            return true;
                        }

                        if (ContainsControl(item, childControl))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Direct children only, copied into a new list; a null control yields an empty list rather
        /// than null.
        /// </summary>
        public static IList<Control> GetControls(this Control control)
        {
            IList<Control> result = new List<Control>();
            if (control != null)
            {
                foreach(Control child in control.Controls)
                {
                    result.Add(child);
                }
            }

            return result;
        }

        /// <summary>
        /// Pre-order depth-first: each child is followed by all of its descendants before its next
        /// sibling. The root itself is excluded, and a null root gives an empty list.
        /// </summary>
        public static IList<Control> GetChildrenRecursive(this Control control)
        {
            List<Control> result = new List<Control>();

            if (control != null)
            {
                foreach (Control child in control.Controls)
                {
                    result.Add(child);
                    result.AddRange(GetChildrenRecursive(child));
                }
            }

            return result;
        }

        /// <summary>
        /// The predicate only decides whether a child goes into the result. The walk still descends
        /// into every child, so matches below non-matching containers are found.
        /// </summary>
        public static IList<Control> GetChildrenRecursive(this Control control, Predicate<Control> predicate)
        {
            List<Control> result = new List<Control>();

            if (control != null)
            {
                foreach (Control child in control.Controls)
                {
                    result.AddIf(child, predicate(child));
                    result.AddRange(GetChildrenRecursive(child, predicate));
                }
            }

            return result;
        }

        public static IEnumerable<T> GetChildrenRecursive<T>(this Control control)
        {
            return GetChildrenRecursive(control, o => o is T).Cast<T>();
        }

        /// <summary>
        /// A tab page counts as visible only when its PageVisible is set, it belongs to a tab
        /// control, and that tab control's owner is visible. Any other control reports its own
        /// Visible.
        /// </summary>
        internal static bool IsPageOrControlVisible(this Control control)
        {
            var page = control as IXtraTabPage;
            return page != null ? page.PageVisible && page.TabControl != null && page.TabControl.OwnerControl.Visible : control.Visible;
        }

        /// <summary>
        /// The test here is the XtraTabPage class, whereas IsPageOrControlVisible tests the
        /// IXtraTabPage interface. Other implementers of that interface get Visible set instead of
        /// PageVisible.
        /// </summary>
        internal static void SetPageOrControlVisible(this Control control, bool value)
        {
            var page = control as XtraTabPage;
            if (page != null)
            {
                page.PageVisible = value;
            }
            else
            {
                control.Visible = value;
            }
        }

        /// <summary>
        /// The most derived matching editor type is checked first, so its TabStop property is the
        /// one read.
        /// </summary>
        internal static bool GetTabStop(this Control control)
        {
            if (control is TextEdit) return ((TextEdit) control).TabStop;
            if (control is BaseEdit) return ((BaseEdit) control).TabStop;
            return control.TabStop;
        }

        /// <summary>
        /// Unlike GetTabStop, every matching setter runs, so a TextEdit has TabStop assigned
        /// through all three types.
        /// </summary>
        internal static void SetTabStop(this Control control, bool value)
        {
            if (control is TextEdit) ((TextEdit)control).TabStop = value;
            if (control is BaseEdit) ((BaseEdit)control).TabStop = value;
            control.TabStop = value;
        }

        /// <summary>
        /// Each dimension is multiplied and then rounded with Math.Round's default to-even midpoint
        /// rule. Example: 15 x 1.5 = 22.5 becomes 22, and 100 x 1.25 = 125.
        /// </summary>
        public static Size Scale(this Size size, SizeF factor)
        {
            int width = (int) Math.Round(size.Width*factor.Width);
            int height = (int) Math.Round(size.Height*factor.Height);
            return new Size(width, height);
        }

        /// <summary>
        /// Rejects a factor with either component zero, then scales by the reciprocals. Example:
        /// 125 with factor 1.25 uses 0.8 and gives 100. Rounding happens at each step, so Descale
        /// after Scale may differ from the start by one pixel.
        /// </summary>
        public static Size Descale(this Size size, SizeF factor)
        {
            if (factor.Width.Equals(0) || factor.Height.Equals(0))
            {
                throw new ArgumentException("factor");
            }
            return size.Scale(new SizeF(1/factor.Width, 1/factor.Height));
        }

        /// <summary>
        /// Both dimensions must fit; equal sizes count as included.
        /// </summary>
        public static bool Includes(this Size parentSize, Size childSize)
        {
            return parentSize.Width >= childSize.Width && parentSize.Height >= childSize.Height;
        }

        public static bool HasUserControlParent(this Control control)
        {
            return HasParent<OpBaseUserControl>(control);
        }

        public static bool HasFormOrConfigUserControlParent(this Control control)
        {
            return (control.FindForm() != null) || HasParent<OpConfigUserControl>(control);
        }

        /// <summary>
        /// Starts at the direct parent, so the control's own type is never matched.
        /// </summary>
        private static bool HasParent<T>(Control control) where T : Control
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the nearest matching ancestor, or null when none matches.
        /// </summary>
        public static T GetParentType<T>(this Control control) where T : Control
        {
            for (var parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T)
                {
                    return (T)parent;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Uses Margin.Horizontal's two sides explicitly; MarginWidth gives the same margin sum
        /// without the width.
        /// </summary>
        public static int WidthIncludingMargin(this Control control)
        {
            return control.Width + control.Margin.Right + control.Margin.Left;
        }

        public static int HeightIncludingMargin(this Control control)
        {
            return control.Height + control.Margin.Top + control.Margin.Bottom;
        }

        public static int MarginWidth(this Control control)
        {
            return control.Margin.Right + control.Margin.Left;
        }

        public static int MarginHeight(this Control control)
        {
            return control.Margin.Top + control.Margin.Bottom;
        }

        /// <summary>
        /// Only ancestors meeting one of the listed conditions add their name, each inserted at the
        /// front so the outermost comes first. Example: "txtName" inside OpUserControl
        /// "ucCustomer", inside a plain panel, inside OpUserControl "ucMain", gives
        /// "ucMain.ucCustomer.txtName". A control with no qualifying ancestors yields just its own
        /// name.
        /// </summary>
        public static string NameForCustomization(this Control control)
        {
            var result = new System.Text.StringBuilder();
            for (var parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is OpUserControl || (parent is DesignerBoundOpPanel && ((DesignerBoundOpPanel) parent).GetReady()) || (parent is OpFilterPanel && ((OpFilterPanel) parent).IsManagedControl(control)) || (parent is OpGroupInDesign && control is DesignerBoundOpPanel && ((DesignerBoundOpPanel) control).IgnoreControlsNestingForCustomization()))
                {
                    result.Insert(0, parent.Name + ".");
                }
            }

            result.Append(control.Name);
            return result.ToString();
        }

        /// <summary>
        /// Resolves a path built by NameForCustomization, one part at a time. Each part is searched
        /// among all descendants of the current match, so unnamed intermediate containers do not
        /// matter. A part that is not found leaves the current control unchanged, so the result is
        /// the deepest match reached, possibly the starting control, never null.
        /// </summary>
        public static Control FindChildControlByCustomizationName(this Control control, string value)
        {
            var nameParts = value.Split('.');
            Control result = control;
            foreach(var namePart in nameParts)
            {
                // An empty part, as from consecutive dots, finds nothing.
                var controlFoundByName = string.IsNullOrEmpty(namePart) ? new Control[] { } : result.Controls.Find(namePart, searchAllChildren: true);
                if (controlFoundByName.Length == 0)
                {
                    // Containers that build children on demand are asked to create the named part,
                    // and then the search is retried once.
                    if (result is IForceControlCreation)
                    {
                        ((IForceControlCreation) result).ForceCreation(namePart);
                        controlFoundByName = result.Controls.Find(namePart, searchAllChildren: true);
                        if (controlFoundByName.Length > 0)
                        {
                            result = controlFoundByName[0];
                        }
                    }
                }
                else
                {
                    result = controlFoundByName[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Each new message goes on its own line. A message already contained as a substring is not
        /// added again.
        /// </summary>
        public static void AppendTooltipReadOnlySuffix(this OpButton control, string message)
        {
            if (string.IsNullOrEmpty(control.ToolTipReadOnlySuffix))
            {
                control.ToolTipReadOnlySuffix = message;
            }
            else if (!control.ToolTipReadOnlySuffix.Contains(message))
            {
                control.ToolTipReadOnlySuffix = control.ToolTipReadOnlySuffix + Environment.NewLine + message;
            }
        }
        
        /// <summary>
        /// Every occurrence of the message is removed. The empty line that removal leaves between
        /// two other messages is collapsed.
        /// </summary>
        public static void RemoveTooltipReadOnlySuffix(this OpButton control, string message)
        {
            if (!string.IsNullOrEmpty(control.ToolTipReadOnlySuffix))
            {
                control.ToolTipReadOnlySuffix = control.ToolTipReadOnlySuffix.Replace(message, string.Empty).Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            }
        }

        public static void AddStatusMessageAndTooltipFromText<T>(OpForm form, OpStatusMessageProvider statusMessageProvider) where T : BaseControl
        {
            AddStatusMessageAndTooltipFromText<T>(form, statusMessageProvider, null);
        }

        /// <summary>
        /// A null or empty skip list means every control of type T is processed. Controls with
        /// empty Text are skipped. Text becomes the status message only when none is set yet. In
        /// that case it also becomes the tooltip, but only when the tooltip is empty, so an
        /// existing status message leaves the tooltip untouched.
        /// </summary>
        public static void AddStatusMessageAndTooltipFromText<T>(OpForm form, OpStatusMessageProvider statusMessageProvider, IEnumerable<T> controlsToSkip) where T : BaseControl
        {
            bool applyToAllControls = controlsToSkip == null || controlsToSkip.Count() == 0;
            var controls = form.GetChildrenRecursive().OfType<T>();
            if (controls.Count() == 0)
                return;
            foreach (var control in controls)
            {
                if (control == null)
                {
                    continue;
                }

                if (!applyToAllControls && controlsToSkip.Contains(control))
                {
                    continue;
                }
                
                if (control.Text == string.Empty)
                {
                    continue; 
                }

                var statusMessage = statusMessageProvider.GetStatusMessage(control);
                var tooltip = control.ToolTip;

                if (statusMessage == string.Empty)
                {
                    statusMessageProvider.SetStatusMessage(control, control.Text);
                    if (tooltip == string.Empty)
                       control.ToolTip = control.Text;
                }
            }
        }

        /// <summary>
        /// Each tab control maps to its currently selected page; the dictionary holds one entry per
        /// tab control.
        /// </summary>
        internal static IEnumerable<KeyValuePair<XtraTabControl, XtraTabPage>> GetSelectedTabPages(this Form form)
        {
            return form.GetTabControls().ToDictionary(c => c, c => c.SelectedTabPage);
        }

        internal static IList<XtraTabControl> GetTabControls(this Form form)
        {
            return new ControlRecursiveTraverser(form).FindAll(ct => ct is XtraTabControl, true).Cast<XtraTabControl>().ToList();
        }

        public static bool GetControlStyle(this Control control, ControlStyles style)
        {
            return GetStyleMethod(control, style);
        }

        public static void SetControlStyle(this Control control, ControlStyles style, bool value)
        {
            SetStyleMethod(control, style, value);
        }

        /// <summary>
        /// A control matched by either predicate gets only DoubleBuffer toggled; all others also
        /// get OptimizedDoubleBuffer. Children of a control matched by the hierarchy predicate are
        /// not visited, so that subtree keeps its current styles.
        /// </summary>
        public static void SetDoubleBuffer(this Control control, bool value, Func<Control, bool> isFlickeringHierarchyControl, Func<Control, bool> isFlickeringControl)
        {
            var isHierarchyFlickering = isFlickeringHierarchyControl(control);

            if (isHierarchyFlickering || isFlickeringControl(control))
            {
                control.SetControlStyle(ControlStyles.DoubleBuffer, value);
            }
            else
            {
                control.SetControlStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer, value);
            }

            if (!isHierarchyFlickering)
            {
                foreach (Control childControl in control.Controls)
                {
                    childControl.SetDoubleBuffer(value, isFlickeringHierarchyControl, isFlickeringControl);
                }
            }
        }

        /// <summary>
        /// The Handle getter runs inside the delegate given to ControlThreadInvoker, and the boxed
        /// result is unboxed. Reading Handle creates the window handle if it does not exist yet.
        /// </summary>
        public static IntPtr GetHandleThreadSafe(this Control control)
        {
            var invoker = new ControlThreadInvoker(control);
            return (IntPtr) invoker.Invoke(new Func<IntPtr>(() => control.Handle));
        }

        /// <summary>
        /// Uses the parent's outer Size and integer division. Example: parent 300x200 and control
        /// 101x50 give a difference of 199x150 and a location of (99,75). A control larger than its
        /// parent gets negative coordinates.
        /// </summary>
        public static void CenterInParent(this Control control)
        {
            if (control != null)
            {
                if (control.Parent != null)
                {
                    Size dif = control.Parent.Size - control.Size;
                    control.Location = new Point(dif.Width/2, dif.Height/2);
                }
            }
        }

        /// <summary>
        /// Every control passed gets the same mode; a null element in the array throws when its
        /// property is set.
        /// </summary>
        public static void UpdatePersistenceMode(ControlSettingPersistenceMode mode, params IPersistDefaultSettings[] controls)
        {
            foreach (IPersistDefaultSettings control in controls)
            {
                control.PersistenceMode = mode;
            }
        }

        /// <summary>
        /// Only direct children are updated, not deeper descendants; children that do not implement
        /// IPersistDefaultSettings are skipped.
        /// </summary>
        public static void UpdatePersistenceModeForChildren(this Control control, ControlSettingPersistenceMode mode)
        {
            foreach (object child in control.Controls)
            {
                var persistDefaultSettingsChild = child as IPersistDefaultSettings;
                if (persistDefaultSettingsChild != null)
                {
                    persistDefaultSettingsChild.PersistenceMode = mode;
                }
            }
        }

        /// <summary>
        /// eventName must name a non-public static key field declared on Control itself, because
        /// fields of subclasses are not searched. The result is false when the Events property, the
        /// field or its key is missing, or when no delegate is stored under that key.
        /// </summary>
        public static bool HasEventHandler(this Control control, string eventName)
        {
            var eventHandlerListPropertyInfo = typeof(Component).GetProperty("Events", 
                System.Reflection.BindingFlags.NonPublic | 
                System.Reflection.BindingFlags.Instance
            );
            
            if (eventHandlerListPropertyInfo == null)
                return false;
                
            var eventHandlerList = (EventHandlerList) eventHandlerListPropertyInfo.GetValue(control, null);
            
            var eventField = typeof(Control).GetField(eventName, 
                System.Reflection.BindingFlags.NonPublic | 
                System.Reflection.BindingFlags.Static
            );
            
            if (eventField == null)
                return false;

            var eventKey = eventField.GetValue(null);
            if (eventKey == null)
                return false;

            var eventDelegate = eventHandlerList[eventKey];
            return eventDelegate != null && eventDelegate.GetInvocationList().Any();
        }
    }
}
