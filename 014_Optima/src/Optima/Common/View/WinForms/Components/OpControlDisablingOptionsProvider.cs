/*
 * Extender provider that gives read-only-capable components and bar items of a view a design-time
 * DisableInReadOnlyMode flag, kept per component in a serialization strategy. When it is attached
 * to a container implementing IWinFormsInitializer, it passes itself to that container's Init, and
 * the flags can then be read back through EnabledControls and DisabledItems.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
namespace Optima.Common.View.WinForms.Components;

[ToolboxItem(true)]
[ProvideProperty("DisableInReadOnlyMode", typeof(Component))]
public class OpControlDisablingOptionsProvider : OpComponentView, IExtenderProvider, ISupportInitialize
{
	private readonly ExtenderProviderSerializationDecisionMakingStrategy<Component, bool> disableInReadOnlyMode;

	[DisplayName("DisableInReadOnlyMode")]
	[Category("Behavior")]
	[Description("Czy kontrolka ma być niedostępna w trybie Read Only formularza")]
	public bool GetDisableInReadOnlyMode(Component component)
	{
		return disableInReadOnlyMode.GetValue(component);
	}

	[Description("Czy kontrolka ma być niedostępna w trybie Read Only formularza")]
	[Category("Behavior")]
	[DisplayName("DisableInReadOnlyMode")]
	public void SetDisableInReadOnlyMode(Component component, bool mode)
	{
		disableInReadOnlyMode.SetValue(component, mode);
	}

	/// <summary>
	/// The designer finds this method and ShouldSerializeDisableInReadOnlyMode through the
	/// Reset/ShouldSerialize naming convention for the provided property.
	/// </summary>
	private void ResetDisableInReadOnlyMode(Component component)
	{
		disableInReadOnlyMode.ResetValue(component);
	}

	private bool ShouldSerializeDisableInReadOnlyMode(Component component)
	{
		return disableInReadOnlyMode.ShouldSerializeValue(component);
	}

	[Browsable(false)]
	public IEnumerable<Control> EnabledControls => disableInReadOnlyMode.GetControlsForValue(value: false).OfType<Control>();

	[Browsable(false)]
	public IEnumerable<BarItem> DisabledItems => disableInReadOnlyMode.GetControlsForValue(value: true).OfType<BarItem>();

	public override ContainerControl ContainerControl
	{
		get
		{
			return base.ContainerControl;
		}
		set
		{
			base.ContainerControl = value;
			if (value is IWinFormsInitializer winFormsInitializer)
			{
				// Runs after the base setter, so context, parent view and procedure id are already
				// captured when the container initializes.
				winFormsInitializer.Init(this);
			}
		}
	}

	public OpControlDisablingOptionsProvider()
	{
		disableInReadOnlyMode = new ExtenderProviderSerializationDecisionMakingStrategy<Component, bool>((Component component) => component is Control);
	}

	public OpControlDisablingOptionsProvider(IContainer container)
		: this()
	{
		container.Add(this);
	}

	public bool CanExtend(object extendee)
	{
		// Extends IReadOnlySupport components and bar items, except those that also implement
		// IInsensitiveToExtenderProvider.
		if (!(extendee is IReadOnlySupport) && !(extendee is BarItem))
		{
			return false;
		}
		return !(extendee is IInsensitiveToExtenderProvider);
	}

	public void BeginInit()
	{
		disableInReadOnlyMode.BeginInit();
	}

	public void EndInit()
	{
		disableInReadOnlyMode.EndInit();
	}
}
