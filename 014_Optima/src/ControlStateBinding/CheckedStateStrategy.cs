using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace ControlStateBinding
{
	internal class CheckedStateStrategy : ExtenderProviderSerializationDecisionMakingStrategy<Control, StateOnChecked>
	{
		private readonly gXRcfeh03VwT2rKTPJ6j.BooleanEditor booleanEditor;

		private bool isActive;

		private bool readOnlyGuard;

		public CheckedStateStrategy(gXRcfeh03VwT2rKTPJ6j.BooleanEditor editor) : base(StateOnChecked.Default, false)
		{
			this.booleanEditor = editor;
			this.booleanEditor.EditValueChanged += this.OnEditValueChanged;
		}

		public override void Dispose()
		{
			base.Dispose();
			this.booleanEditor.EditValueChanged -= this.OnEditValueChanged;
		}

		private void OnEditValueChanged(object sender, EventArgs e)
		{
			this.ApplyStates();
		}

		public bool GetReadOnlyGuard()
		{
			return this.readOnlyGuard;
		}

		public void SetReadOnlyGuard(bool value)
		{
			this.readOnlyGuard = value;
		}

		public bool GetIsActive()
		{
			return this.isActive;
		}

		/// <summary>
		/// Reapplies only on a real change, so setting the same value twice does no work.
		/// </summary>
		public void SetIsActive(bool value)
		{
			if (this.isActive != value)
			{
				this.isActive = value;
				this.ApplyStates();
			}
		}

		public void ApplyStates()
		{
			if (this.GetIsActive() && !DesignModeCheck.DesignMode)
			{
				bool booleanValue = this.booleanEditor.BooleanValue;
				// Targets are visited in a fixed order set by the comparer rather than the order
				// they were registered in.
				foreach (KeyValuePair<Control, StateOnChecked> keyValuePair in base.Values.OrderBy(c => c.Key, new BTEVYehTcPnoRyKPFxWB.ControlKeyComparer()))
				{
					bool flag = CheckedStateStrategy.GetTargetState(booleanValue, keyValuePair.Value);
					// When the editor itself is read-only or disabled, linked controls that would
					// become usable are kept unusable instead.
					if (this.GetReadOnlyGuard() && (keyValuePair.Value == StateOnChecked.Enabled || keyValuePair.Value == StateOnChecked.Editable))
					{
						Control control = this.booleanEditor as Control;
						if (control != null && (control.IsReadOnly() || !control.Enabled) && flag)
						{
							flag = false;
						}
					}
					switch (keyValuePair.Value)
					{
					case StateOnChecked.Enabled:
					case StateOnChecked.Disabled:
						if (keyValuePair.Key is OpTabPage)
						{
							((OpTabPage)keyValuePair.Key).PageEnabled = flag;
						}
						else
						{
							keyValuePair.Key.Enabled = flag;
						}
						break;
					case StateOnChecked.Editable:
					case StateOnChecked.ReadOnly:
					{
						Control control2 = this.booleanEditor as Control;
						// Lock targets always follow the editor: a read-only or disabled editor
						// never unlocks them, whatever the guard says.
						if (control2 != null && (control2.IsReadOnly() || !control2.Enabled) && !flag)
						{
							flag = true;
						}
						keyValuePair.Key.LockRecursive(flag);
						break;
					}
					case StateOnChecked.Visible:
					case StateOnChecked.Hidden:
						keyValuePair.Key.SetPageOrControlVisible(flag);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Enabled, ReadOnly and Visible follow the checked value; their opposites invert it.
		/// Default or unknown states give true.
		/// </summary>
		private static bool GetTargetState(bool isChecked, StateOnChecked state)
		{
			switch (state)
			{
			case StateOnChecked.Enabled:
			case StateOnChecked.ReadOnly:
			case StateOnChecked.Visible:
				return isChecked;
			case StateOnChecked.Disabled:
			case StateOnChecked.Editable:
			case StateOnChecked.Hidden:
				return !isChecked;
			default:
				return true;
			}
		}

		public bool IsOtherActiveControl(object component)
		{
			return this.GetIsActive() && component is Control && component != this.booleanEditor;
		}

		/// <summary>
		/// Applies states once initialization ends, so the controls match the editor's loaded
		/// value.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			this.ApplyStates();
		}
	}
}
