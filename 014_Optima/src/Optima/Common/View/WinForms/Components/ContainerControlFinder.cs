/*
 * Looks up the root component of the designer host offered by a component's site and returns it as
 * a ContainerControl, then the ribbon of that container if it implements IRibbonView; each step
 * returns null when the site, host, control type or view is not available.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Components;

public static class ContainerControlFinder
{
	public static ContainerControl GetContainerControl(ISite site)
	{
		if (site != null && site.GetService(typeof(IDesignerHost)) is IDesignerHost { RootComponent: var rootComponent })
		{
			return rootComponent as ContainerControl;
		}
		return null;
	}

	public static OpRibbon GetContainerRibbon(ISite site)
	{
		if (!(GetContainerControl(site) is IRibbonView ribbonView))
		{
			return null;
		}
		return ribbonView.Ribbon;
	}
}
