/*
 * Receives property and event descriptor collections to filter; both methods return void, so any
 * change must be made to the collection passed in.
 */
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Inner
{
	public interface ICustomDescriptorFilter
	{
		void FilterProperties(PropertyDescriptorCollection collection);

		void FilterEvents(EventDescriptorCollection collection);
	}
}
