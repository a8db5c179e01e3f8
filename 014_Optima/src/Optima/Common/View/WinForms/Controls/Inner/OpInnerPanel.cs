/*
 * Panel that presents itself to the component model through a separate descriptor and scales only
 * under a suitable parent. It is the only one of these inner controls that is not sealed, and it
 * has no filter methods or removal lists. Every descriptor member returns what the descriptor
 * built in the constructor from this instance returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public class OpInnerPanel : OpPanel, ICustomTypeDescriptor
    {
        /// <summary>
        /// Built once in the constructor over this instance and never replaced.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        public OpInnerPanel()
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
        /// Skips scaling entirely unless HasFormOrConfigUserControlParent returns true, so a panel
        /// without such a parent keeps its bounds when its container scales.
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
