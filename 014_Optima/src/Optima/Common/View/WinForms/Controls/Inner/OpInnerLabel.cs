/*
 * Label that presents itself to the component model through a separate descriptor and lets the
 * designer treat a settable DefaultText as its default. The ICustomTypeDescriptor members forward
 * to the descriptor made in the constructor, and the filter methods remove names supplied through
 * CustomRemoveProperties and CustomRemoveEvents. ShouldSerializeText and ResetText, which the
 * designer finds by their names, compare Text with defaultText and restore it. Scaling happens
 * only when HasFormOrConfigUserControlParent returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public sealed class OpInnerLabel : OpLabel, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Baseline for Text serialization and reset; it is empty until DefaultText is set, and
        /// changing it never alters Text.
        /// </summary>
        private string defaultText = string.Empty;

        /// <summary>
        /// Created over this instance in the constructor, and each descriptor member below only
        /// returns its result.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        /// <summary>
        /// Both lists start as empty arrays, so filtering does nothing before a list is given; the
        /// CustomRemove methods replace them rather than append.
        /// </summary>
        private string[] customRemovedProperties;
        private string[] customRemovedEvents;

        public OpInnerLabel()
        {
            customRemovedProperties = new string[0];
            customRemovedEvents = new string[0];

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

        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var item in customRemovedProperties)
            {
                collection.Remove(item);
            }
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var item in customRemovedEvents)
            {
                collection.Remove(item);
            }
        }

        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            customRemovedProperties = list;
        }

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            customRemovedEvents = list;
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// The designer writes Text only when it differs from DefaultText: with DefaultText "Name",
        /// a Text of "Name" is left out and "Code" is written.
        /// </summary>
        private bool ShouldSerializeText()
        {
            return this.Text != defaultText;
        }

        /// <summary>
        /// Reset in the designer sets Text back to DefaultText, not to an empty string.
        /// </summary>
        private void ResetText()
        {
            this.Text = defaultText;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultText
        {
            get { return defaultText; }
            // Only stores the value; Text keeps its current content, so a label whose Text
            // equalled the old default is now serialized.
            set
            {
                defaultText = value;
            }
        }

        /// <summary>
        /// No scaling unless HasFormOrConfigUserControlParent returns true.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }
    }
}
