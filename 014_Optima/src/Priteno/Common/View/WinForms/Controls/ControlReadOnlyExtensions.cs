/*
 * Recursively locks or unlocks a WinForms control tree for read-only display. LockRecursive walks
 * the tree depth first: for each control it calls Lock, then descends into the children unless the
 * control implements IReadOnlySupport, which manages its own ReadOnly state. Lock sets ReadOnly on
 * IReadOnlySupport controls and toggles Enabled on the rest. When the login data puts the session
 * in read-only mode, unlocking is blocked unless the caller opts in or the control sits inside an
 * OpFilterPanel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlSorting;
using Optima.Common.Logic;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IMoveContainer = Optima.Common.View.WinForms.Controls.IMoveContainer;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using IReadOnlySupportExtended = Optima.Common.View.WinForms.Controls.IReadOnlySupportExtended;
using OpFilterPanel = Optima.Common.View.WinForms.Controls.OpFilterPanel;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls
{
  public static class ControlReadOnlyExtensions
  {
    public static void LockRecursive(this Control control, bool shouldLock)
    {
      LockRecursive(control, shouldLock, null, false);
    }

    /// <summary>
    /// Works like LockRecursive, except that unlocking also proceeds while the session is in
    /// read-only mode.
    /// </summary>
    public static void LockRecursiveROM(this Control control, bool shouldLock)
    {
      LockRecursive(control, shouldLock, null, true);
    }

    public static void LockRecursive(this Control control, bool shouldLock, params Control[] exceptions)
    {
      LockRecursive(control, shouldLock, exceptions, false);
    }

    public static void LockRecursive(this Control control, bool shouldLock, IEnumerable<Control> exceptions, bool shouldUnlockInReadOnlyMode)
    {
      bool isReadOnlyMode = PritenoContext.Instance.LoginData.ReadOnlyMode;
      bool inFilterPanel = false;
      // Only an unlock in read-only mode needs the filter-panel search. The direct parent is
      // checked first, then the loop steps up and checks each further ancestor.
      if (isReadOnlyMode && !shouldLock)
      {
        if (control.Parent is OpFilterPanel)
        {
          inFilterPanel = true;
        }
        else
        {
          var parent = control.Parent;
          while (parent != null)
          {
            parent = parent.Parent;
            if (parent is OpFilterPanel)
            {
              inFilterPanel = true;
              break;
            }
          }
        }
      }

      // For controls not in exceptions, locking always proceeds outside design mode. In read-only
      // mode, unlocking proceeds only with shouldUnlockInReadOnlyMode or inside a filter panel. A
      // skipped control also skips its whole subtree.
      if (!DesignModeCheck.DesignMode && (exceptions == null || !exceptions.Contains(control)) && ((!isReadOnlyMode || (isReadOnlyMode & shouldUnlockInReadOnlyMode)) || isReadOnlyMode & shouldLock || inFilterPanel))
      {
        control.Lock(shouldLock);
        if (!(control is IReadOnlySupport))
          LockRecursive(control.Controls, shouldLock, exceptions, shouldUnlockInReadOnlyMode);
      }
    }

    public static void LockRecursive(this Control.ControlCollection controls, bool shouldLock, IEnumerable<Control> exceptions, bool shouldUnlockInReadOnlyMode)
    {
      // Najpierw zablokuj komponenty zwykłe, a następnie dostępne
      // (które tuż przed włączeniem ust. właściwość ReadOnly włączają właściwość Enabled
      // co powodowałoby włączenie komponentu Enabled, zmylenie testu i w kolejnym komponencie odblokowanie control'a)
      foreach (Control control in controls.OfType<Control>().OrderBy(c => c, new ControlOrderComparer()))
        LockRecursive(control, shouldLock, exceptions, shouldUnlockInReadOnlyMode);
    }

    public static void LockRecursive(this Control.ControlCollection controls, bool shouldLock)
    {
      LockRecursive(controls, shouldLock, null, false);
    }

    public static void Lock(this Control control, bool shouldLock)
    {
      if (!DesignModeCheck.DesignMode)
      {
        var readOnlySupport = control as IReadOnlySupport;
        if (readOnlySupport != null)
          readOnlySupport.ReadOnly = shouldLock;
        else
        {
          // Unlocking enables any control, but locking disables only leaves, so containers stay
          // enabled and each child decides its own state. An IMoveContainer counts as a leaf only
          // when it holds no moved controls.
          if (!shouldLock)
            control.Enabled = true;
          else if (control.Controls.Count == 0)
          {
            var moveContainer = control as IMoveContainer;
            if (moveContainer == null || moveContainer.MovedControls.Count() == 0)
              control.Enabled = false;
          }
        }
      }
    }

    internal static void ApplyTabStopWhenEditable(this IReadOnlySupportExtended readOnlyExtended)
    {
      // TabStop follows editability only when TabStopWhenEditable is on; a null argument does
      // nothing.
      if (readOnlyExtended != null && readOnlyExtended.TabStopWhenEditable && !DesignModeCheck.DesignMode)
        readOnlyExtended.TabStop = !readOnlyExtended.ReadOnly;
    }

    public static bool IsReadOnly(this Control control)
    {
      // Controls without IReadOnlySupport report false, even when they are disabled.
      var readOnlySupport = control as IReadOnlySupport;
      return readOnlySupport != null && readOnlySupport.ReadOnly;
    }
  }
}
