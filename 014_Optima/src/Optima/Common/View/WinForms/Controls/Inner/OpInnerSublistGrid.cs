/*
 * Sublist grid that reaches the component model through a separate descriptor, hides its sizing
 * properties and keys its view settings to its parent. The ICustomTypeDescriptor members forward
 * to the descriptor built in the constructor. FilterProperties always removes the same four size
 * and anchor names, with no list set from outside, and FilterEvents leaves events untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public sealed class OpInnerSublistGrid : OpSublistGrid, ICustomTypeDescriptor, ICustomDescriptorFilter
    {
        /// <summary>
        /// Created over this instance in the constructor; every descriptor member returns its
        /// results unchanged.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        public OpInnerSublistGrid()
        {
            customDescriptor = new InnerControlTypeDecriptor(this);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return customDescriptor.GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return customDescriptor.GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return customDescriptor.GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return customDescriptor.GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return customDescriptor.GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return customDescriptor.GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return customDescriptor.GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return customDescriptor.GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return customDescriptor.GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return customDescriptor.GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return customDescriptor.GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return customDescriptor.GetPropertyOwner(pd);
        }

        /// <summary>
        /// The names are fixed, and this class has no removal list that callers can set.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            collection.Remove(nameof(Anchor));
            collection.Remove(nameof(Size));
            collection.Remove(nameof(Width));
            collection.Remove(nameof(Height));
        }

        /// <summary>
        /// Leaves every event in the collection.
        /// </summary>
        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
        }

        /// <summary>
        /// The grid scales only under a parent accepted by HasFormOrConfigUserControlParent.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Settings follow the parent: grid "grid1" inside panel "pnlItems" gives "pnlItems", and
        /// an unparented grid uses "grid1". Two grids under one parent therefore share one settings
        /// name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string ViewSettingsName => Parent == null ? Name : Parent.Name;
    }
}
