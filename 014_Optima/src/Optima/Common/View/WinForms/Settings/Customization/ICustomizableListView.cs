/*
 * Joins the customizable view contracts for list views and adds the names of the list controls
 * that can be customized.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizableListView : ICustomizableView, ICustomizableCommonView, IProceduralView
    {
        IEnumerable<string> GetCustomizableListControlsNames();    
    }
}
