/*
 * A button meant to live inside a larger control; it is kept off the toolbox and has its own
 * designer. Every ICustomTypeDescriptor query is delegated to an InnerControlTypeDecriptor built
 * over the button itself. Because the button also implements ICustomDescriptorFilter, that
 * descriptor calls back into it to drop the property and event names last given through
 * ICustomDescriptorSupport. Designer serialization of Text is measured against DefaultText, and
 * scaling happens only when HasFormOrConfigUserControlParent reports true.
 */
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Design.Designers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using OpInnerButtonDesigner = Priteno.Common.View.WinForms.Design.Designers.OpInnerButtonDesigner;
namespace Optima.Common.View.WinForms.Controls.Inner
{
    [Designer(typeof(OpInnerButtonDesigner))]
    [ToolboxItem(false)]
    public sealed class OpInnerButton : OpButton, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// The Text value the designer treats as unchanged; it starts empty and is changed only
        /// through DefaultText.
        /// </summary>
        private string defaultText;

        /// <summary>
        /// Does the real work for every explicit ICustomTypeDescriptor member below; it is assigned
        /// once and never replaced.
        /// </summary>
        private readonly ICustomTypeDescriptor typeDescriptor;

        /// <summary>
        /// Names hidden by FilterProperties; the array starts empty, so by default only the
        /// descriptor's fixed list is removed.
        /// </summary>
        private string[] removedProperties;

        private string[] removedEvents;

        public OpInnerButton()
        {
            defaultText = string.Empty;
            removedProperties = new string[0];
            removedEvents = new string[0];
            // Created last and over this instance, so the descriptor finds the button itself as
            // its ICustomDescriptorFilter.
            typeDescriptor = new InnerControlTypeDecriptor(this);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return typeDescriptor.GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return typeDescriptor.GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return typeDescriptor.GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return typeDescriptor.GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return typeDescriptor.GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return typeDescriptor.GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return typeDescriptor.GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return typeDescriptor.GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return typeDescriptor.GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return typeDescriptor.GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return typeDescriptor.GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return typeDescriptor.GetPropertyOwner(pd);
        }

        /// <summary>
        /// The descriptor calls this after removing its fixed layout names, and only while the
        /// container does not enable inner design support.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (string name in removedProperties)
            {
                collection.Remove(name);
            }
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (string name in removedEvents)
            {
                collection.Remove(name);
            }
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy. Each call replaces the earlier list
        /// instead of adding to it, and a call with no arguments clears it.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            removedProperties = list;
        }

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            removedEvents = list;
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
        /// The designer finds this through the ShouldSerialize naming convention. Text is written
        /// to designer code only when it differs from DefaultText: with DefaultText "OK", a Text of
        /// "OK" is skipped and a Text of "Cancel" is written.
        /// </summary>
        private bool ShouldSerializeText()
        {
            return Text != DefaultText;
        }

        private void ResetTextToDefault()
        {
            Text = DefaultText;
        }

        /// <summary>
        /// Hidden from the property grid and never written by the designer, so its value comes only
        /// from code that sets it at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultText
        {
            get
            {
                return defaultText;
            }

            set
            {
                defaultText = value;
            }
        }

        /// <summary>
        /// Scaling is passed to the base button only when HasFormOrConfigUserControlParent is true;
        /// otherwise the request is ignored and the bounds stay as they are.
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
