/*
 * Provider attached to KeyWrapperBase by attribute: it takes the descriptor from the provider
 * captured once at type initialization and wraps it in a KeyCustomTypeDescriptor for the given
 * instance.
 */
using System.ComponentModel;

namespace Optima.Common.Wrappers
{
    public class KeyTypeDescriptionProvider : TypeDescriptionProvider
    {
        static readonly TypeDescriptionProvider provider =
            TypeDescriptor.GetProvider(typeof(KeyWrapperBase));

        public override ICustomTypeDescriptor GetTypeDescriptor(System.Type objectType, object instance)
        {
            ICustomTypeDescriptor parent =
                provider.GetTypeDescriptor(objectType, instance);
            return new KeyCustomTypeDescriptor(parent, instance);
        }
    }
}
