/*
 * Walks a view's control tree depth-first, starting at the view itself, and collects controls
 * whose settings should be persisted and controls that accept global settings. Each Search call
 * starts fresh lists and returns them through out parameters. The callback given at construction
 * runs on every visited control, after that control has been classified and before its children
 * are visited.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Settings.View
{
    public class PersistedControlsSearcher
    {
		#region Vars

        private readonly Action<Control> _recursiveControlAction;
        private List<IPersistDefaultSettings> _persistedControls = null;
        private List<IApplyGlobalSettings> _persistedGlobalControls = null;
        private SettingsControlManager _settingsManagerTool = new SettingsControlManager();
        private bool _autoPersistSettingsForChildren;
        private Control _persistableControl;
		#endregion

        public PersistedControlsSearcher(IPersistableView persistableView, Action<Control> recursiveControlAction)
        {
            _persistableControl = persistableView as Control;
            _autoPersistSettingsForChildren = persistableView.AutoPersistSettingsForChildren;
            _recursiveControlAction = recursiveControlAction;
        }

        public void Search(out ICollection<IPersistDefaultSettings> persistedControls, out ICollection<IApplyGlobalSettings> persistedGlobalControls)
        {
            _persistedControls = new List<IPersistDefaultSettings>();
            _persistedGlobalControls = new List<IApplyGlobalSettings>();
            SearchRecurently(_persistableControl);
            persistedControls = _persistedControls;
            persistedGlobalControls = _persistedGlobalControls;
        }

        private void SearchRecurently(Control control)
        {
            // One SettingsControlManager is reused across the walk, so SetControl must precede
            // IsPersistable for each control.
            _settingsManagerTool.SetControl(control);

            if (_settingsManagerTool.IsPersistable(_autoPersistSettingsForChildren))
                _persistedControls.Add(control as IPersistDefaultSettings);
            // This check is independent of the one above, so a control can land in both lists.
            if (control is IApplyGlobalSettings)
                _persistedGlobalControls.Add(control as IApplyGlobalSettings);

            _recursiveControlAction(control);

            // Children are visited whether or not their parent qualified, so every nesting level
            // is covered.
            foreach (Control child in control.Controls)
                SearchRecurently(child);
        }

	}
}
