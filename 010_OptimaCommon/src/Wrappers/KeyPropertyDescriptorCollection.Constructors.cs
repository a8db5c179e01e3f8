using System.ComponentModel;
using System.Linq;

namespace Optima.Common.Wrappers
{
	public partial class KeyPropertyDescriptorCollection
	{
		/// <summary>
		/// The declared properties of the wrapper's type; names not among them are resolved as keys of the wrapper.
		/// </summary>
		public KeyPropertyDescriptorCollection(KeyWrapperBase wrapper, PropertyDescriptorCollection properties)
			: base(properties.Cast<PropertyDescriptor>().ToArray())
		{
			this.wrapper = wrapper;
		}
	}
}
