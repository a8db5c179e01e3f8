/*
 * Settings class for the inner text box editor, added to the DevExpress editor registry with the
 * text-box view info and the painter named by the alias above. Its type description for property
 * grids and designers is not built by plain reflection. Every ICustomTypeDescriptor call is passed
 * to an InnerControlTypeDecriptor built around this object. Callers store lists of property and
 * event names through ICustomDescriptorSupport, and the ICustomDescriptorFilter methods remove
 * those names from a collection they are given. MaxLength is serialized only when it differs from
 * an internal default, which starts at zero.
 */
using OpTextBoxPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpTextBoxPainter;
namespace Optima.Common.View.WinForms.Controls.Inner.Infrastructure
{
    using System;
    using System.ComponentModel;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Controls.Infrastructure;

    /// <summary>
    /// Klasa implementuje klasę repozytorium elementu dla standardowej kontrolki tekstowej.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpInnerTextBoxRepositoryItem : OpTextBoxRepositoryItem, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Created once in the constructor and kept for the object's lifetime; every
        /// type-description answer below comes from it.
        /// </summary>
        private readonly ICustomTypeDescriptor innerControlTypeDecriptor;
        /// <summary>
        /// Property names to strip; starts as an empty array, so filtering changes nothing until a
        /// list is supplied.
        /// </summary>
        private string[] filterProperties;
        /// <summary>
        /// Event names to strip, with the same empty starting state as the property list.
        /// </summary>
        private string[] filterEvents;

        /// <summary>
        /// Baseline for MaxLength serialization, exposed through DefaultMaxLength.
        /// </summary>
        private int defaultMaxLength;

        static OpInnerTextBoxRepositoryItem()
        {
            Register();
        }

        public OpInnerTextBoxRepositoryItem()
        {
            // Empty arrays rather than null, so the filter loops have something to walk before any
            // list is set.
            this.filterProperties = new string[0];
            this.filterEvents = new string[0];
            this.defaultMaxLength = 0;

            // Receives this instance, so the descriptor answers for this particular settings
            // object.
            this.innerControlTypeDecriptor = new InnerControlTypeDecriptor(this);
        }

        /// <summary>
        /// Rejestracja RepositoryItem
        /// </summary>
        public static new void Register()
        {
            // Registers under the same name that EditorTypeName returns; the static constructor
            // calls this once for the type.
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(
                "OpInnerTextBox",
                typeof(OpInnerTextBox),
                typeof(OpInnerTextBoxRepositoryItem),
                typeof(OpTextBoxViewInfo),
                new OpTextBoxPainter(),
                false,
                EditImageIndexes.TextEdit,
                typeof(DevExpress.Accessibility.TextEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpInnerTextBox";
            }
        }
        #region Implementacja interfejsu ICustomTypeDescriptor

        /// <summary>
        /// Each ICustomTypeDescriptor member from here on forwards unchanged to the wrapper, so
        /// changes to how this item is described belong in that class.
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
        /// Edits the given collection in place; with the default empty list the collection is left
        /// unchanged.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var name in this.filterProperties)
            {
                collection.Remove(name);
            }
        }

        /// <summary>
        /// Works the same way as the property filter, using the stored event names.
        /// </summary>
        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var name in this.filterEvents)
            {
                collection.Remove(name);
            }
        }

        /// <summary>
        /// Replaces the stored list rather than adding to it, so a second call discards earlier
        /// names. A call with no arguments yields an empty array, which turns filtering off. An
        /// explicit null is stored as is and makes the later filter loop throw
        /// NullReferenceException.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            this.filterProperties = list;
        }

        /// <summary>
        /// Same replacement rule for event names.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            this.filterEvents = list;
        }
        #endregion
        #region Overrided control's properties

        /// <summary>
        /// The getter and setter pass straight to the base; serialization is governed by the two
        /// private methods below.
        /// </summary>
        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            
            set
            {
                base.MaxLength = value;
            }
        }

        /// <summary>
        /// With the default baseline of 0, a MaxLength of 20 is written by the designer and 0 is
        /// not.
        /// </summary>
        private bool ShouldSerializeMaxLength()
        {
            return this.MaxLength != this.DefaultMaxLength;
        }

        /// <summary>
        /// Called by the designer's Reset command; assigns through the property, so base setter
        /// logic runs.
        /// </summary>
        private void ResetMaxLength()
        {
            this.MaxLength = this.DefaultMaxLength;
        }
        #endregion

        /// <summary>
        /// Internal and hidden, so only code in this assembly moves the baseline used by the two
        /// methods above.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int DefaultMaxLength
        {
            get
            {
                return this.defaultMaxLength;
            }
            
            set
            {
                this.defaultMaxLength = value;
            }
        }
    }
}
