/*
 * Carries one checkbox's computed Checked and Enabled state, together with its checkbox and
 * module, to CustomModuleState handlers. The module and checkbox are fixed at construction, while
 * Checked and Enabled stay writable.
 */
using System;
using Optima.Common;
using Priteno.Common.View.WinForms.Controls;

using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using OpCheckBox = Optima.Common.View.WinForms.Controls.OpCheckBox;
namespace Priteno.Common.View.WinForms.Components
{
	public class ModuleStateEventArgs : EventArgs
	{
		private readonly Module _module;
		private readonly OpCheckBox _checkBox;
		private bool _enabled;
		private bool _checked;

		public ModuleStateEventArgs(OpCheckBox checkBox, Module module, bool @checked, bool enabled)
		{
			_module = module;
			_checkBox = checkBox;
			_checked = @checked;
			_enabled = enabled;
		}

		/// <summary>
		/// Handlers may overwrite this and Enabled;
		/// OpCheckBoxModuleExtensionProvider.RaiseStateEvents applies whatever values the args hold
		/// after the event.
		/// </summary>
		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Module Module
		{
			get { return _module; }
		}

		public OpCheckBox CheckBox
		{
			get { return _checkBox; }
		}
	}
}
