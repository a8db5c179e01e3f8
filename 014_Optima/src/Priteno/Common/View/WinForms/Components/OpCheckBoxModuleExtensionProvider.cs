/*
 * Binds OpCheckBox controls to Module values through a designer extender property and keeps their
 * Checked, Enabled and Visible state in step with a set of modules. Assigning ModuleCollection, or
 * toggling the simplified-version box or any box hooked by Initialize, funnels into SetCheckBoxes.
 * SetCheckBoxes recomputes every box from the module set, the CIV, demo and block flags and the
 * full-analyses options. Each computed state passes through CustomModuleState, whose handlers may
 * override it, and a pass ends with ModuleCollectionChanged.
 */
using System;
using Optima.Common;
using Optima.Common.View.WinForms;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Priteno.Common.View.WinForms.Controls;
using Optima.ERP;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Components;
using Optima.Common.View;
using OpCheckBox = Optima.Common.View.WinForms.Controls.OpCheckBox;
namespace Priteno.Common.View.WinForms.Components
{
	[ToolboxItem(false)]
	[ProvideProperty("Module", typeof(Control))]
	public partial class OpCheckBoxModuleExtensionProvider
		: Component,
			IExtenderProvider,
			ISupportInitialize
	{
		/// <summary>
		/// Holds the checkbox-to-module map behind the designer Module property; its Values
		/// dictionary is what ModuleCollection, Initialize and SetCheckBoxes iterate.
		/// </summary>
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<OpCheckBox, Module> _checkBoxValueExtender = new ExtenderProviderSerializationDecisionMakingStrategy<OpCheckBox, Module>();
		private OpCheckBox _simplifiedVersionCheckBox;
		private OpCheckBox _fullAnalysesMenuCheckBox;
		/// <summary>
		/// Once set by BlockModuleChanges, SetCheckBoxes computes Enabled as false for the
		/// simplified-version box, every module box and the full-analyses box, while Checked is
		/// still computed.
		/// </summary>
		private bool _changesRegister = false;
		/// <summary>
		/// The simplified-version box stays checked in the ModuleCollection setter only while the
		/// assigned set holds no Module value outside this list.
		/// </summary>
		private readonly Module[] _simplifiedVersionModules = new[]
		{
			Module.COMM,
			Module.GR,
			Module.HR,
			Module.CRM,
			Module.FUND,
			Module.AST,
			Module.PM,
			Module.ASM,
			Module.RM,
			Module.MRPJ,
			Module.MRSS,
			Module.MRSK,
			Module.FN,
			Module.MG,
			Module.FK,
			Module.FS,
			Module.FT,
			Module.FV,
			Module.FB,
			Module.MP,
			Module.CL,
			Module.OT,
			Module.CF,
			Module.DK,
			Module.SL,
			Module.SN,
			Module.EV,
			Module.BL,
			Module.CU,
			Module.RF,
            Module.MRP,
		};
		/// <summary>
		/// Reentrancy guard: SetCheckBoxes acts only while it is true and clears it for the length
		/// of a pass. It starts false and first becomes true in the ModuleCollection setter, and
		/// then only when SimplifiedVersionCheckBox is assigned.
		/// </summary>
		private bool _sendingEventProtection;
		private bool _isCiv;
		private bool _disableAll;
		private bool _isDemo;

		/// <summary>
		/// Keys into the Component.Events list, where the two events below store their handlers.
		/// </summary>
		private static readonly object CustomModuleStateEventKey = new object();
		private static readonly object ModuleCollectionChangedEventKey = new object();

		[DefaultValue(null)]
		public OpCheckBox SimplifiedVersionCheckBox
		{
			get { return _simplifiedVersionCheckBox; }
			set { _simplifiedVersionCheckBox = value; }
		}

		[DefaultValue(null)]
		public OpCheckBox FullAnalysesMenuCheckBox
		{
			get { return _fullAnalysesMenuCheckBox; }
			set { _fullAnalysesMenuCheckBox = value; }
		}

		[DefaultValue(true)]
		public bool AllowFullAnalysesMenu { get; set; }

		[DefaultValue(false)]
		public bool DisableFullAnalysesMenuInCIV { get; set; }

		public event EventHandler<ModuleStateEventArgs> CustomModuleState
		{
			add { Events.AddHandler(CustomModuleStateEventKey, value); }
			remove { Events.RemoveHandler(CustomModuleStateEventKey, value); }
		}

		public event EventHandler ModuleCollectionChanged
		{
			add { Events.AddHandler(ModuleCollectionChangedEventKey, value); }
			remove { Events.RemoveHandler(ModuleCollectionChangedEventKey, value); }
		}

		private void RaiseCustomModuleState(ModuleStateEventArgs args)
		{
			var handler = this.Events[CustomModuleStateEventKey] as EventHandler<ModuleStateEventArgs>;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		private void RaiseModuleCollectionChangedEvent()
		{
			var handler = (EventHandler)Events[ModuleCollectionChangedEventKey];

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public void BlockModuleChanges()
		{
			_changesRegister = true;
		}

		public void SetCIV(bool disableAll)
		{
			_isCiv = true;
			_disableAll = disableAll;
		}

		public void SetDemo()
		{
			_isDemo = true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ModuleCollection ModuleCollection
		{
			get
			{
				var result = new ModuleCollection();
				// Only checked boxes contribute: an unchecked box maps to 0 and the Where drops
				// it, as it drops a box bound to 0. For example, an HR box checked and a CRM box
				// unchecked yield just HR.
				result.AddRange(_checkBoxValueExtender.Values.Select(kvp => kvp.Key.Checked ? kvp.Value : 0).Where(m => m != 0));

				return result;
			}
			set
			{
				if (SimplifiedVersionCheckBox != null)
				{
					// Cleared so that the CheckedChanged raised by the assignment below does not
					// start a pass with the old checkbox states.
					_sendingEventProtection = false;
					// Example: with the box checked, a value holding only COMM and HR keeps it
					// checked, while adding KP, which is not in _simplifiedVersionModules,
					// unchecks it. An unchecked box always stays unchecked.
					SimplifiedVersionCheckBox.Checked = SimplifiedVersionCheckBox.Checked &&
					                                    !value.ContainsAnyOf(((Module[])Enum.GetValues(typeof(Module))).Except(_simplifiedVersionModules).ToArray());
					_sendingEventProtection = true;
				}
				// When SimplifiedVersionCheckBox is null the guard keeps its previous value, so
				// this call acts only if the guard was already true.
				SetCheckBoxes(value, SimplifiedVersionCheckBox != null && SimplifiedVersionCheckBox.Checked);
			}
		}

		/// <summary>
		/// Hooks only the boxes bound to the extender at call time; boxes bound later are not
		/// hooked. Each hooked box triggers a full recompute from the current ModuleCollection.
		/// </summary>
		public void Initialize()
		{
			if (SimplifiedVersionCheckBox != null)
			{
				SimplifiedVersionCheckBox.CheckedChanged += SimplifiedVersionCheckBox_CheckedChanged;
			}

			_checkBoxValueExtender.Values.ForEach(a => a.Key.CheckedChanged += SimplifiedVersionCheckBox_CheckedChanged);
		}

		public Module GetModuleForCheckBox(OpCheckBox checkBox)
		{
			// A box with no binding gives Module.None.
			return _checkBoxValueExtender.Values.TryGetValue(checkBox, out var result) ? result : Module.None;
		}

		/// <summary>
		/// Zwraca kontrolkę CheckBox odpowiadającą zadanemu modułowi.
		/// </summary>
		public OpCheckBox GetCheckBoxForModule(Module module)
		{
			// When several boxes are bound to the same module, the first one returned wins; the
			// result is null when none is bound.
			var controls = _checkBoxValueExtender.GetControlsForValue(module);
			return controls.Length > 0 ? controls[0] : null;
		}

		private void SimplifiedVersionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckBoxes(ModuleCollection, SimplifiedVersionCheckBox != null && SimplifiedVersionCheckBox.Checked);
		}

		private void SetCheckBoxes(ModuleCollection modules, bool isSimplifiedVersion)
		{
			if (_sendingEventProtection)
			{
				_sendingEventProtection = false;

				var simplifiedVersionCheckBoxChecked = isSimplifiedVersion;

				// May change simplifiedVersionCheckBoxChecked, and the changed value is used both
				// for the simplified box and for each module box's Enabled through
				// AllowModuleCheckBoxIfCivAndRM.
				ApplyPritenoAccesRigths(modules, ref simplifiedVersionCheckBoxChecked);

				// Wersje
				if (SimplifiedVersionCheckBox != null)
				{
					// Module 0 is passed for a box with no module. Enabled requires: not CIV, not
					// blocked, RM or RF present, and KP matched by ContainsExaclty.
					RaiseStateEvents(SimplifiedVersionCheckBox, 0, simplifiedVersionCheckBoxChecked, !_isCiv
					                                                                                 && !_changesRegister
					                                                                                 && modules.ContainsAnyOf(new Module[] { Module.RM, Module.RF })
					                                                                                 && modules.ContainsExaclty(Module.KP));
				}

				foreach (var kvp in _checkBoxValueExtender.Values)
				{
					// A module box is checked only if its module is in the set, passes
					// IsInEnabledModulesListForFullAnalysesMenu and, in demo mode,
					// CanBeCheckedInDemo. Enabled additionally depends on CanBeEnabledInCiv in CIV
					// mode, on the block flag and on AllowModuleCheckBoxIfCivAndRM.
					RaiseStateEvents(kvp.Key, kvp.Value, modules.ContainsExaclty(kvp.Value) && IsInEnabledModulesListForFullAnalysesMenu(kvp.Value)
					                                                                          && (!_isDemo || (_isDemo && CanBeCheckedInDemo(kvp.Value))),
						(!_isCiv || (_isCiv && CanBeEnabledInCiv(kvp.Value)))
						&& (!_changesRegister && AllowModuleCheckBoxIfCivAndRM(kvp.Value, modules, simplifiedVersionCheckBoxChecked))
												&& IsInEnabledModulesListForFullAnalysesMenu(kvp.Value));
					// No pass makes a hidden box visible again.
					if (_isDemo && !CanBeCheckedInDemo(kvp.Value))
					{
						kvp.Key.Visible = false;
					}
				}

				// The current Checked state is kept only if MRP, Priteno, non-demo and
				// AllowFullAnalysesMenu all hold.
				if (FullAnalysesMenuCheckBox != null)
				{
					// Enabled below tests modules.Contains instead of ContainsExaclty. In CIV mode
					// it also requires DisableFullAnalysesMenuInCIV to be false.
					FullAnalysesMenuCheckBox.Visible = modules.ContainsExaclty(Module.MRP) && !_isDemo && ErpInfo.IsPriteno;
					RaiseStateEvents(FullAnalysesMenuCheckBox, 0, (FullAnalysesMenuCheckBox.Checked && modules.ContainsExaclty(Module.MRP) && ErpInfo.IsPriteno && !_isDemo && AllowFullAnalysesMenu),
						(!_changesRegister && modules.Contains(Module.MRP) && ErpInfo.IsPriteno && AllowFullAnalysesMenu && (!_isCiv || (_isCiv && !DisableFullAnalysesMenuInCIV))));
				}

				// Re-armed before ModuleCollectionChanged is raised, so a handler that assigns
				// ModuleCollection there starts a new pass.
				_sendingEventProtection = true;

				RaiseModuleCollectionChangedEvent();
			}
		}

		/// <summary>
		/// CustomModuleState handlers receive the computed values and may overwrite them before
		/// they are applied. Setting Checked may raise CheckedChanged, which SetCheckBoxes ignores
		/// while the guard is cleared.
		/// </summary>
		private void RaiseStateEvents(OpCheckBox checkBox, Module module, bool @checked, bool enabled)
		{
			var eventArgs = new ModuleStateEventArgs(checkBox, module, @checked, enabled);
			RaiseCustomModuleState(eventArgs);
			checkBox.Checked = eventArgs.Checked;
			checkBox.Enabled = eventArgs.Enabled;
		}

		/// <summary>
		/// In demo mode MRP is the only module whose box cannot be checked; its box is also hidden.
		/// </summary>
		private bool CanBeCheckedInDemo(Module module)
		{
			return module != Module.MRP;
		}

		///<summary>Moduł odpowiadający checkboxowi.</summary>
		[Description("Moduł odpowiadający checkboxowi.")]
		public virtual Module GetModule(Control control)
		{
			// The cast throws for a control that is not an OpCheckBox, and CanExtend offers the
			// property only on OpCheckBox. The designer finds GetModule, SetModule,
			// ShouldSerializeModule and ResetModule by name through ProvideProperty("Module").
			return _checkBoxValueExtender.GetValue((OpCheckBox)control);
		}

		///<summary>Moduł odpowiadający checkboxowi.</summary>
		[Description("Moduł odpowiadający checkboxowi.")]
		public virtual void SetModule(Control control, Module module)
		{
			_checkBoxValueExtender.SetValue((OpCheckBox)control, module);
		}

		private bool ShouldSerializeModule(Control control)
		{
			return _checkBoxValueExtender.ShouldSerializeValue((OpCheckBox)control);
		}

		private void ResetModule(Control control)
		{
			_checkBoxValueExtender.ResetValue((OpCheckBox)control);
		}

		public bool CanExtend(object extendee)
		{
			return extendee is OpCheckBox;
		}

		public void BeginInit()
		{
			// Forwards the ISupportInitialize bracket to the extender, so its values are set
			// inside the same BeginInit and EndInit pair as this component.
			_checkBoxValueExtender.BeginInit();
		}

		public void EndInit()
		{
			_checkBoxValueExtender.EndInit();
		}
	}
}
