/*
 * Spin editor that the component model sees through a separate descriptor and that serializes its
 * value through a dedicated property. The static constructor calls
 * OpInnerSpinRepositoryItem.Register before the first instance exists, and Properties casts the
 * base properties to that repository item type. EditValue itself is hidden from serialization.
 * EditValueSerialized reads and writes the same value, and it is written only when Value differs
 * from the baseline held in SerializedValue.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Inner.Infrastructure;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [DebuggerDisplay("OpInnerSpin = {Name} {EditValue}")]
    [ToolboxItem(false)]
    public sealed class OpInnerSpin : OpSpin, ICustomTypeDescriptor
    {
        /// <summary>
        /// Created over this instance in the constructor; each ICustomTypeDescriptor member returns
        /// its result unchanged.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        /// <summary>
        /// Baseline for serialization; it is 0 by default and changes only through SerializedValue.
        /// </summary>
        private decimal editValueSerialized = 0;

        /// <summary>
        /// Runs once per application domain, before the first OpInnerSpin is created or its statics
        /// are used, so registration is in place for every instance.
        /// </summary>
        static OpInnerSpin()
        {
            OpInnerSpinRepositoryItem.Register();
        }

        public OpInnerSpin()
        {
            customDescriptor = new InnerControlTypeDecriptor(this);
        }

        public override string EditorTypeName
        {
            get
            {
                return nameof(OpInnerSpin);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public OpInnerSpinRepositoryItem Properties
        {
            get
            {
                // The as cast gives null, not an exception, when the base holds another repository
                // item type.
                return base.Properties as OpInnerSpinRepositoryItem;
            }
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

        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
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
        /// Hidden so that the designer does not write EditValue directly; the value goes out
        /// through EditValueSerialized instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
                base.EditValue = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object EditValueSerialized
        {
            get { return this.EditValue; }
            set { this.EditValue = value; }
        }

        /// <summary>
        /// With SerializedValue at 0, a Value of 5 is written and a Value of 0 is left out; setting
        /// SerializedValue to 5 makes a Value of 5 the one left out.
        /// </summary>
        private bool ShouldSerializeEditValueSerialized()
        {
            return this.Value != editValueSerialized;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal decimal SerializedValue
        {
            get
            {
                return editValueSerialized;
            }
            set
            {
                editValueSerialized = value;
            }
        }

        /// <summary>
        /// Scaling is skipped unless HasFormOrConfigUserControlParent returns true.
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
