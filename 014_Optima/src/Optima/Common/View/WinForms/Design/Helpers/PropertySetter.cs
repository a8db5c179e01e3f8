using System;
using System.ComponentModel;

namespace PropertyHelpers
{
    /// <summary>
    /// Sets a property of a designed component by name through its property descriptor, so that
    /// the designer sees the change (undo, serialization, property grid refresh), as the smart-tag
    /// action lists expect.
    /// </summary>
    public static class PropertySetter
    {
        public static void SetPropertyValue(object component, string propertyName, object value)
        {
            if (component == null)
                throw new ArgumentNullException(nameof(component));
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            if (property == null)
                throw new ArgumentException("Property '" + propertyName + "' not found on " + component.GetType().Name, nameof(propertyName));
            property.SetValue(component, value);
        }
    }
}
