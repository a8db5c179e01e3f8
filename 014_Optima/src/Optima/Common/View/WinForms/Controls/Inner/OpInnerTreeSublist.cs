/*
 * Tree sublist used inside other controls. It reports its type description through an
 * InnerControlTypeDecriptor built around itself. Instead of caller-supplied lists, it filters a
 * fixed set of properties: Anchor, Size, Width and Height are removed from any property collection
 * passed to its filter, and events are left alone. Scaling runs only when
 * HasFormOrConfigUserControlParent is true. The name used for view settings comes from the parent
 * control when there is one.
 */
namespace Optima.Common.View.WinForms.Controls.Inner
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Optima.Common.View.WinForms.Common;

    /// <summary>
    /// Kept out of the toolbox, like the inner text box.
    /// </summary>
    [ToolboxItem(false)]
    public class OpInnerTreeSublist : OpTreeSublist, ICustomTypeDescriptor, ICustomDescriptorFilter
    {
        /// <summary>
        /// Set once in the constructor; the ICustomTypeDescriptor members below forward every call
        /// to it.
        /// </summary>
        private readonly ICustomTypeDescriptor innerControlTypeDecriptor;

        public OpInnerTreeSublist()
        {
            this.innerControlTypeDecriptor = new InnerControlTypeDecriptor(this);
        }

        #region Implementacja interfejsu ICustomTypeDescriptor

        /// <summary>
        /// This member and the following descriptor members return the wrapper's answers unchanged.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return this.innerControlTypeDecriptor.GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return this.innerControlTypeDecriptor.GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return this.innerControlTypeDecriptor.GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return this.innerControlTypeDecriptor.GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return this.innerControlTypeDecriptor.GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return this.innerControlTypeDecriptor.GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return this.innerControlTypeDecriptor.GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return this.innerControlTypeDecriptor.GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return this.innerControlTypeDecriptor.GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return this.innerControlTypeDecriptor.GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return this.innerControlTypeDecriptor.GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this.innerControlTypeDecriptor.GetPropertyOwner(pd);
        }

        /// <summary>
        /// The same four names are removed on every call, whatever the caller's context, so size
        /// and anchoring never appear in the filtered collection.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            collection.Remove("Anchor");
            collection.Remove("Size");
            collection.Remove("Width");
            collection.Remove("Height");
        }

        /// <summary>
        /// Leaves event collections untouched; the member exists only because the interface
        /// requires it.
        /// </summary>
        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
        }
        #endregion

        /// <summary>
        /// Without a matching parent, scaling is skipped; for example, a factor of 2 leaves a
        /// 200-pixel height at 200 rather than 400.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string ViewSettingsName
        {
            get
            {
                // A sublist inside a parent named "ordersPanel" reports "ordersPanel"; only when
                // Parent is null does it use its own Name.
                return (this.Parent == null) ? this.Name : this.Parent.Name;
            }
        }
    }
}
