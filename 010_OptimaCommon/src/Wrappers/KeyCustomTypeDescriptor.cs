/*
 * Type descriptor for KeyWrapperBase instances that keeps the parent descriptor's behaviour but
 * wraps both GetProperties results in a KeyPropertyDescriptorCollection, so lookups by name can
 * fall back to the wrapper's keyed values.
 */
using System.ComponentModel;


namespace Optima.Common.Wrappers
{
    public class KeyCustomTypeDescriptor : CustomTypeDescriptor
    {
        KeyWrapperBase wrapper;

        public KeyCustomTypeDescriptor(ICustomTypeDescriptor parent, object instance)
            : base(parent)
        {
            wrapper = (KeyWrapperBase)instance;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return new KeyPropertyDescriptorCollection(wrapper, base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return new KeyPropertyDescriptorCollection(wrapper, base.GetProperties(attributes));
        }
    }
}
