/*
 * Describes one keyed value of a KeyWrapperBase as a property named by its key; reads and writes
 * go through the wrapper, and reset and serialization are disabled.
 */
using System;
using System.ComponentModel;


namespace Optima.Common.Wrappers
{
	public class KeyPropertyDescriptor : PropertyDescriptor
	{
		readonly KeyWrapperBase wrapper;

		public KeyPropertyDescriptor(string name, KeyWrapperBase wrapper)
			: base(name, null)
		{
			this.wrapper = wrapper;
		}

		public override bool CanResetValue(object component) => false;

		public override Type ComponentType => typeof(KeyPropertyDescriptor);

		public override object GetValue(object component)
		{
			// Reads use the component passed in, not the wrapper given to the constructor.
			var wrapper = (KeyWrapperBase)component;
			return wrapper.GetValue(Name);
		}

		public override bool IsReadOnly => false;

		/// <summary>
		/// The type comes from the stored wrapper's current value, so it changes with the value; a
		/// missing wrapper or a null value gives object.
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				if (wrapper == null)
					return typeof(object);

				object value = wrapper.GetValue(Name);
				if (value == null)
					return typeof(object);
				else
					return value.GetType();
			}
		}

		public override void ResetValue(object component) { }

		public override void SetValue(object component, object value)
		{
			var wrapper = (KeyWrapperBase)component;
			wrapper.SetValue(Name, value);
		}

		public override bool ShouldSerializeValue(object component) => false;
	}
}
