/*
 * Hosts a checkbox that answers component-model type queries through a separate descriptor and can
 * hide chosen property and event names. Each explicit ICustomTypeDescriptor member forwards
 * unchanged to the descriptor that the constructor builds around this instance. The two filter
 * methods remove whatever names were last handed to CustomRemoveProperties or CustomRemoveEvents,
 * so those setters must run first to have any effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public class OpInnerCheckBox : OpCheckBox, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Both name lists start empty, so filtering removes nothing until a setter is called; the
        /// descriptor is given this instance.
        /// </summary>
        public OpInnerCheckBox()
        {
            customRemoveProperties = Array.Empty<string>();
            customRemoveEvents = Array.Empty<string>();
            scd = new InnerControlTypeDecriptor(this);
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes() =>
            scd.GetAttributes();

        string ICustomTypeDescriptor.GetClassName() =>
            scd.GetClassName();

        string ICustomTypeDescriptor.GetComponentName() =>
            scd.GetComponentName();

        TypeConverter ICustomTypeDescriptor.GetConverter() =>
            scd.GetConverter();

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() =>
            scd.GetDefaultEvent();

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() =>
            scd.GetDefaultProperty();

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) =>
            scd.GetEditor(editorBaseType);

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) =>
            scd.GetEvents(attributes);

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() =>
            scd.GetEvents();

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) =>
            scd.GetProperties(attributes);

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() =>
            scd.GetProperties();

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) =>
            scd.GetPropertyOwner(pd);

        #endregion ICustomTypeDescriptor

        #region ICustomDescriptor

        /// <summary>
        /// Calls Remove once per stored name, in array order; with the default empty array the
        /// collection passes through unchanged.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var item in customRemoveProperties)
                collection.Remove(item);
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var item in customRemoveEvents)
                collection.Remove(item);
        }

        /// <summary>
        /// Replaces rather than appends: a second call discards the earlier names, and a call with
        /// no arguments yields an empty array that ends all property removal.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list) =>
            customRemoveProperties = list;

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list) =>
            customRemoveEvents = list;
        #endregion ICustomDescriptor

        /// <summary>
        /// When the parent check fails, the factor is ignored, so automatic scaling leaves this
        /// control's bounds as they are.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
                base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Target of every ICustomTypeDescriptor call above; assigned once, in the constructor.
        /// </summary>
        private readonly ICustomTypeDescriptor scd;
        private string[] customRemoveProperties = Array.Empty<string>();
        private string[] customRemoveEvents = Array.Empty<string>();
    }
}
