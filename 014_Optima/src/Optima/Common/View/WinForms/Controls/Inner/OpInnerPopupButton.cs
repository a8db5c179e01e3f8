/*
 * Hosts a popup button whose component-model type description is served by a separate descriptor,
 * with optional hiding of named properties and events. The base class is the OpPopupButton picked
 * by the using alias, not a type from this namespace. Each ICustomTypeDescriptor member hands the
 * call straight to the descriptor created in the constructor. The filter methods strip the names
 * most recently stored by the two CustomRemove setters, so those setters must run before filtering
 * to change the result.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

using OpPopupButton = Priteno.Common.View.WinForms.Controls.OpPopupButton;
namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public class OpInnerPopupButton : OpPopupButton, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// The descriptor is built only after both lists are set to empty arrays, so no names are
        /// filtered until a setter runs.
        /// </summary>
        public OpInnerPopupButton()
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
        /// Each stored name is passed to Remove in turn; an empty list leaves the collection
        /// untouched.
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
        /// Overwrites the stored list; names from earlier calls are not kept, and calling with no
        /// arguments clears the filter.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list) =>
            customRemoveProperties = list;

        /// <summary>
        /// Same replace-not-merge rule as for properties, applied to the event name list.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list) =>
            customRemoveEvents = list;
        #endregion ICustomDescriptor

        /// <summary>
        /// Scaling is passed to the base only when the parent check returns true; otherwise the
        /// control keeps its size and location.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
                base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Every explicit ICustomTypeDescriptor member above forwards to this instance.
        /// </summary>
        private readonly ICustomTypeDescriptor scd;
        private string[] customRemoveProperties = Array.Empty<string>();
        private string[] customRemoveEvents = Array.Empty<string>();
    }
}
