/*
 * Wraps the drop-down grid so that the component model sees it through a separate descriptor
 * object, and gives it a tooltip that falls back to a default. Every ICustomTypeDescriptor member
 * passes straight to the descriptor created in the constructor from this control. The filter
 * methods take out names set earlier through CustomRemoveProperties and CustomRemoveEvents.
 * ToolTip and DefaultToolTip share the defaultToolTip field, and they behave differently in the
 * designer and at run time, as DesignModeCheck.DesignMode reports. Scaling is done only when
 * HasFormOrConfigUserControlParent returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [ToolboxItem(false)]
    public sealed class OpInnerDropDownGrid : OpDropDownGrid, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Built once in the constructor over this instance, and all ICustomTypeDescriptor members
        /// below return whatever it returns, so changes to what the designer sees belong there or
        /// in the filter methods.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        /// <summary>
        /// Names given through ICustomDescriptorSupport start as empty arrays, so the filters run
        /// with nothing to remove until a list is set.
        /// </summary>
        private string[] customRemovedProperties;
        private string[] customRemovedEvents;

        private string defaultToolTip = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ControlSettingPersistenceMode persistenceMode = ControlSettingPersistenceMode.Never;

        public OpInnerDropDownGrid()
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

        /// <summary>
        /// Removes each listed name from the caller's collection, and removes EditValue every time,
        /// even when the custom list is empty.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var item in customRemovedProperties)
            {
                collection.Remove(item);
            }

            collection.Remove(nameof(EditValue));
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var item in customRemovedEvents)
            {
                collection.Remove(item);
            }
        }


        /// <summary>
        /// Replaces the list rather than adding to it; a call with no arguments gives an empty
        /// array and clears earlier names, while an explicit null would make the next
        /// FilterProperties loop throw.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            customRemovedProperties = list;
        }

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            customRemovedEvents = list;
        }

        public override string ToolTip
        {
            get
            {
                // Only in the designer is a tooltip equal to the default hidden; at run time the
                // getter returns the stored text, default included.
                if (DesignModeCheck.DesignMode)
                {
                    // Jeśli kontrolka jest w designer i nie ma ustawionego tooltipa to zwróc stringa pustego aby nie serializowało sie tooltip (jak dla zwykłych kontrolek)
                    if (base.ToolTip == DefaultToolTip)
                    {
                        return string.Empty;
                    }
                }

                return base.ToolTip;
            }
            // Outside the designer an empty or null value becomes DefaultToolTip, so the tooltip
            // does not go blank while a default exists; in the designer an empty value is stored
            // as given.
            set
            {
                // Jeżeli próbują ustawić na pusty string to przywracamy ten domyślny kiedy nie jesteśmy na designer
                if (!DesignModeCheck.DesignMode && string.IsNullOrEmpty(value))
                {
                    base.ToolTip = DefaultToolTip;
                }
                else
                {
                    base.ToolTip = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultToolTip
        {
            get { return defaultToolTip; }
            // Outside the designer the tooltip follows the default while it still equals the old
            // one: with default "A" and ToolTip "A", setting "B" makes ToolTip "B", but a ToolTip
            // of "X" stays "X". The ToolTip setter runs before defaultToolTip changes, so setting
            // an empty default leaves ToolTip at the old "A".
            set
            {
                // Jeśli podajemy tooltip i ten nie jest już ustawiony to zaktualizuj go
                if (!DesignModeCheck.DesignMode && ToolTip == defaultToolTip)
                {
                    ToolTip = value;
                }

                defaultToolTip = value;
            }
        }

        /// <summary>
        /// Skips all scaling unless HasFormOrConfigUserControlParent returns true, so the control
        /// keeps its bounds when that check fails.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }

        /// <summary>
        /// Kept only in the field; DefaultValue matches the initial Never, so the designer writes
        /// the setting only when it has been changed.
        /// </summary>
        [Category("Settings")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public override ControlSettingPersistenceMode PersistenceMode
        {
            get => persistenceMode;
            set => persistenceMode = value;
        }
    }
}
