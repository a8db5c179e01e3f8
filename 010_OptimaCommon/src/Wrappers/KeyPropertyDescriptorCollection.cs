/*
 * Property collection whose Find never returns null: a name absent from the base collection gets a
 * new KeyPropertyDescriptor bound to the wrapper field.
 */
using System.ComponentModel;


namespace Optima.Common.Wrappers
{
    public partial class KeyPropertyDescriptorCollection : PropertyDescriptorCollection
    {
        readonly KeyWrapperBase wrapper;

        public override PropertyDescriptor Find(string name, bool ignoreCase)
        {
            PropertyDescriptor pd = base.Find(name, ignoreCase);
            if (pd == null)
                return new KeyPropertyDescriptor(name, wrapper);
            else
                return pd;
        }
    }
}
