/*
 * Text box control used inside other controls. Its settings are an OpInnerTextBoxRepositoryItem,
 * which is registered by the static constructor before any instance exists. Like its settings
 * class, it answers type-description queries by forwarding them to an InnerControlTypeDecriptor
 * built around the control. It also keeps caller-supplied lists of property and event names, which
 * its filter methods remove from descriptor collections. It stores a default tooltip hidden from
 * the designer, and it scales only when HasFormOrConfigUserControlParent returns true.
 */
namespace Optima.Common.View.WinForms.Controls.Inner
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Controls.Inner.Infrastructure;

    /// <summary>
    /// Kept out of the toolbox; the control is created by code rather than dropped onto a form.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class OpInnerTextBox : OpTextBox, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Built once in the constructor around this control and used by every
        /// ICustomTypeDescriptor member below.
        /// </summary>
        private readonly ICustomTypeDescriptor innerControlTypeDecriptor;
        /// <summary>
        /// Property names removed by FilterProperties; empty until CustomRemoveProperties supplies
        /// a list.
        /// </summary>
        private string[] filterProperties;

        /// <summary>
        /// Event names removed by FilterEvents; empty until CustomRemoveEvents supplies a list.
        /// </summary>
        private string[] filterEvents;
        private string componentName;

        private string defaultToolTip;

        /// <summary>
        /// Registering here puts the settings class into the registry, so the lookup by
        /// EditorTypeName can find it when this control's settings are created.
        /// </summary>
        static OpInnerTextBox()
        {
            OpInnerTextBoxRepositoryItem.Register();
        }

        /// <summary>
        /// The filter arrays start empty rather than null, so the filter loops run without error
        /// before any list is set.
        /// </summary>
        public OpInnerTextBox()
        {
            this.filterProperties = new string[0];
            this.filterEvents = new string[0];
            this.componentName = string.Empty;
            this.defaultToolTip = string.Empty;

            this.innerControlTypeDecriptor = new InnerControlTypeDecriptor(this);
        }

        /// <summary>
        /// Must match the name registered by OpInnerTextBoxRepositoryItem.Register, so the registry
        /// pairs this control with that settings class.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                return "OpInnerTextBox";
            }
        }

        /// <summary>
        /// Uses an as cast, so it returns null if the base settings object is of another type;
        /// Content makes the designer write the item's own properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new OpInnerTextBoxRepositoryItem Properties
        {
            get
            {
                return base.Properties as OpInnerTextBoxRepositoryItem;
            }
        }

        #region Implementacja interfejsu ICustomTypeDescriptor

        /// <summary>
        /// This member and the ones after it pass each query unchanged to the wrapper.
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
        /// Edits the caller's collection in place; with no list stored, the collection is left as
        /// it was.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var name in this.filterProperties)
            {
                collection.Remove(name);
            }
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var name in this.filterEvents)
            {
                collection.Remove(name);
            }
        }

        /// <summary>
        /// Overwrites the earlier list; a call with no arguments clears filtering, and an explicit
        /// null makes the later loop throw.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            this.filterProperties = list;
        }

        /// <summary>
        /// Same replacement behavior for the event list.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            this.filterEvents = list;
        }

        #endregion

        #region Overrided Control's properties

        /// <summary>
        /// A plain stored value, empty by default and hidden from the property grid and from
        /// designer code, so it is set in code only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultToolTip
        {
            get
            {
                return this.defaultToolTip;
            }
            
            set
            {
                this.defaultToolTip = value;
            }
        }
        #endregion

        /// <summary>
        /// When the check fails, the control keeps its bounds; for example, a factor of 1.5 leaves
        /// a 100-pixel width at 100 instead of 150.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }
    }
}
