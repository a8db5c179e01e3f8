/*
 * Classifies the single control held by the ControlManager base for settings customization:
 * whether it navigates, can be converted or customized, whether its value is empty, and whether it
 * can be modified, persisted, locked or shown. SetControlAndGetSettingsManager swaps the control,
 * so one instance can be reused across many controls, and every member reads whichever control is
 * current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Designer.Panels;

using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Optima.Common.View.WinForms.Settings.Common
{
	public class SettingsControlManager : ControlManager
	{
		public SettingsControlManager( Control control )
			: base( control )
		{
		}

		public SettingsControlManager()
		{

		}

		/// <summary>
		/// Returns this so calls can be chained; the control set here is the one every other member
		/// inspects.
		/// </summary>
		public SettingsControlManager SetControlAndGetSettingsManager( Control control )
		{
			this.control = control;
			return this;
		}

		public bool Navigational
		{
			get { return control is OpTabControl; }
		}

		public bool NonConvertible
		{
			get
			{
				return control is OpLabel 
					|| control is OpCheckBox 
					|| control is OpRadioButton 
					|| control is OpFilterPanel 
					|| ( control is OpPanel && !(control is DesignerBoundOpPanel)) 
					|| control is OpGroup 
					|| control is OpFlowLayoutPanel 
					|| control is OpInnerFlowLayoutPanel 
					|| control is OpTableLayoutPanel
					|| control is OpTabPage;
			}
		}

		public bool NonCustomizable
		{
			get
			{
				return control is SeparatorControl;
			}
		}

		public bool EmptyValue
		{
			get
			{
				// Text-like editors count as empty when their text is empty, OpDropDown when
				// SelectedIndex is -1 and OpCheckBox when Indeterminate; any other control throws
				// ArgumentException, so check the type before calling.
				if (
					control is OpDateEdit || control is OpTextBox || control is OpTextArea 
					|| control is OpSpin || control is OpTimeEdit)
				{
					return string.IsNullOrEmpty(control.Text);
				}
				else if (control is OpDropDown)
				{
					return (control as OpDropDown).SelectedIndex == -1;
				}
				else if (control is OpCheckBox)
				{
					return (control as OpCheckBox).CheckState == CheckState.Indeterminate;
				}
				else
					throw new ArgumentException("Control doesn't have editable value");
			}
		}
		
		public bool HasDisabledTabPageAncestor(Control control)
		{
			// Starts at the parent, so a disabled page passed in as the control itself does not
			// count.
			Control temp = control.Parent;
			bool hasDisabledTabPageAncestor = false;
			while (temp != null && hasDisabledTabPageAncestor == false)
			{
				if (temp is OpTabPage && ((temp as OpTabPage).PageEnabled == false))
				{
					hasDisabledTabPageAncestor = true;
				}
				else
				{
					temp = temp.Parent;
				}
			}
			return hasDisabledTabPageAncestor;
		}
		
		public bool CanModify( Control parent, Dictionary<Control, InheritanceMode> modes, bool parentValue )
		{
            if (NonCustomizable)
                return false;

			// The nearest ancestor below parent with an explicit mode decides: Always gives true
			// and any other non-Inherit mode gives false. Controls missing from modes count as
			// Inherit, and parentValue is used when none is explicit. parent must be an ancestor
			// of the control or null.
			for( Control temp = control; temp != parent; temp = temp.Parent )
			{
				InheritanceMode mode;
				if( !modes.TryGetValue( temp, out mode ) )
				{
					mode = InheritanceMode.Inherit;
				}
				if( mode != InheritanceMode.Inherit )
				{
					return mode == InheritanceMode.Always;
				}
			}
			return parentValue;
		}

		public bool IsPersistable( bool valueInheritedFromForm )
		{
			// Only IPersistDefaultSettings controls persist; SameAsParentView follows the form's
			// value, Always gives true and any other mode gives false.
			IPersistDefaultSettings persistable = control as IPersistDefaultSettings;
			if( persistable == null )
			{
				return false;
			}
			ControlSettingPersistenceMode mode = persistable.PersistenceMode;
			if( mode == ControlSettingPersistenceMode.SameAsParentView )
			{
				return valueInheritedFromForm;
			}
			return mode == ControlSettingPersistenceMode.Always;
		}

		public void SetLocked( bool locked )
		{
			// Looked up by name through TypeDescriptor, so any control with a Locked property is
			// set and the others are left unchanged.
			PropertyDescriptor lockedProperty = TypeDescriptor.GetProperties( control )[ "Locked" ];
			if( lockedProperty != null )
			{
				lockedProperty.SetValue( control, locked );
			}
		}
		
		public ICustomizableView CustomizableAncestor
		{
			get
			{
				// Finds the control itself or its nearest ancestor implementing IContextable, and
				// returns it as ICustomizableView, or null if there is none or it is not one.
				Control temp = control;
				bool found = false;
                while (!found && temp != null)
				{
                    if (temp is IContextable)
					{
						found = true;
					}
					else
					{
						temp = temp.Parent;
					}
				}
                return found ? temp as ICustomizableView : null;
			}
		}

		public bool CanBeVisible()
		{
			VisibilityManager vm = new VisibilityManager();
			Control currentControl = control;
			while (currentControl != null)
			{
				if (vm.GetRealVisibility(currentControl))
				{
					currentControl = currentControl.Parent;
				}
				else
				{
					// An OpTabPage that is not really visible still lets the climb continue while
					// PageVisible is set; any other hidden level gives false.
					if (currentControl is OpTabPage)
					{
						if ((currentControl as OpTabPage).PageVisible)
						{
							currentControl = currentControl.Parent;
						}
						else
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
