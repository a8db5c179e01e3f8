/*
 * A design-time OpTabControl, hidden from the toolbox, whose only change is attaching
 * TabControlDesigner.
 */
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using TabControlDesigners;

namespace OpTabControlDesign
{
    [ToolboxItem(false)]
    [Designer(typeof (TabControlDesigner))]
    class DesignTimeOpTabControl : OpTabControl
    {
        #region Construction

        public DesignTimeOpTabControl()
		{			
		}
		

		#endregion
    } 
}
