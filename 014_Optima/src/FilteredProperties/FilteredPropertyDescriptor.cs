/*
 * Wraps another PropertyDescriptor, forwarding name, type, read-only, get, set and reset calls to
 * it, while deciding serialization itself. ShouldSerializeValue hands the current value to the
 * predicate and, when checkInner was set, also requires the wrapped descriptor to agree.
 */
using System.ComponentModel;
using System;

namespace FilteredProperties
{
    /// <summary>
    ///  PropertyDescriptor wrappujący innego PropertyDescriptora dodając predykat sprawdzający czy wywoływać ShouldSerializeValue z podanym nazyawnym parametrem
    /// </summary>
    class FilteredPropertyDescriptor : PropertyDescriptor
    {
        readonly PropertyDescriptor innerDescriptor;
        readonly bool checkInnerShouldSerialize;
        /// <summary>
        /// Receives the property value obtained through GetValue, not the component.
        /// </summary>
        readonly Func<object, bool> serializePredicate;

        /// <summary>
        /// base(descriptor) copies the wrapped descriptor's name and attributes, so the wrapper
        /// looks the same to property grids and serializers.
        /// </summary>
        public FilteredPropertyDescriptor(PropertyDescriptor descriptor, bool checkInner, Func<object, bool> predicate)
            : base(descriptor)
        {
            this.innerDescriptor = descriptor;
            this.checkInnerShouldSerialize = checkInner;
            this.serializePredicate = predicate;
        }

        public override string Name => innerDescriptor.Name;

        public override bool CanResetValue(object component)
        {
            return innerDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return innerDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            innerDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            innerDescriptor.SetValue(component, value);
        }

        /// <summary>
        /// A null predicate means the property is never serialized. Example: with predicate v =&gt;
        /// v != null and checkInner true, a non-null value is serialized only if the inner
        /// descriptor also says so.
        /// </summary>
        public override bool ShouldSerializeValue(object component )
        {
            //sprawdzenie czy wrapper na wartość powinien być serializowany
            return serializePredicate != null
                   && serializePredicate(GetValue(component))
                   && (!checkInnerShouldSerialize || innerDescriptor.ShouldSerializeValue(component));
        }
  

        public override Type ComponentType => innerDescriptor.ComponentType;
        public override bool IsReadOnly => innerDescriptor.IsReadOnly;
        public override Type PropertyType => innerDescriptor.PropertyType;
    }
}
