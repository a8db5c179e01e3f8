/*
 * A drop-down button kept off the toolbox for use inside a larger control. Its type description is
 * delegated to an InnerControlTypeDecriptor over itself, with this class acting as the filter that
 * removes the names last set through ICustomDescriptorSupport. Text is serialized only when it
 * differs from DefaultText. ToolTip falls back to DefaultToolTip at run time, and in design mode
 * it hides a tooltip that equals the default. Changing DefaultToolTip at run time carries the new
 * default into a tooltip that still holds the old one.
 */
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Design.Designers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public sealed class OpInnerDropDownButton : OpDropDownButton, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// The shared descriptor that every explicit ICustomTypeDescriptor member below forwards
        /// to.
        /// </summary>
        private readonly ICustomTypeDescriptor typeDescriptor;

        /// <summary>
        /// Names hidden on top of the descriptor's fixed list; each list is replaced as a whole by
        /// its CustomRemove method.
        /// </summary>
        private string[] removedProperties;

        private string[] removedEvents;

        /// <summary>
        /// Baseline values for Text and ToolTip; both start empty.
        /// </summary>
        private string defaultText;

        private string defaultToolTip;

        public OpInnerDropDownButton()
        {
            removedProperties = new string[0];
            removedEvents = new string[0];
            defaultText = string.Empty;
            defaultToolTip = string.Empty;
            // Created last and over this instance, so the descriptor uses this button as its
            // ICustomDescriptorFilter.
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
        /// The descriptor calls this after its fixed layout removals, and only while inner design
        /// support is off.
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
        /// Keeps the caller's array itself; each call replaces the previous list.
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
        /// Found by the designer through the ShouldSerialize naming convention. Text is written
        /// only when it differs from DefaultText: with DefaultText "Open", a Text of "Open" is
        /// skipped.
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
        /// Not browsable and not serialized, so only code running at run time supplies it.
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

        public override string ToolTip
        {
            get
            {
                // In design mode, a tooltip equal to DefaultToolTip reads as empty, so the
                // designer sees it as unset. Outside design mode the stored value is returned as
                // is.
                if (DesignModeCheck.DesignMode && base.ToolTip == DefaultToolTip)
                {
                    return string.Empty;
                }
                else
                    return base.ToolTip;
            }

            set
            {
                // At run time, null or empty falls back to DefaultToolTip, so the button keeps
                // showing the default rather than no tooltip. In design mode the value is stored
                // unchanged.
                if (!DesignModeCheck.DesignMode && string.IsNullOrEmpty(value))
                {
                    base.ToolTip = DefaultToolTip;
                    return;
                }

                base.ToolTip = value;
            }
        }

        /// <summary>
        /// RefreshProperties.All asks the property grid to re-query every property after a change.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultToolTip
        {
            get
            {
                return defaultToolTip;
            }

            set
            {
                // Compares against the old default before storing the new one. With default "Open"
                // and ToolTip "Open", setting "Save" moves ToolTip to "Save". A ToolTip of
                // "Custom" is left alone.
                if (!DesignModeCheck.DesignMode && ToolTip == defaultToolTip)
                {
                    ToolTip = value;
                }

                defaultToolTip = value;
            }
        }

        /// <summary>
        /// Scaling is applied only when HasFormOrConfigUserControlParent is true; otherwise the
        /// request is ignored.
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
