/*
 * Supplies the design-time description of a component that sits inside another control. Every
 * query is passed to TypeDescriptor with noCustomTypeDesc set to true, so the component's own
 * ICustomTypeDescriptor, which delegates back here, is bypassed and no recursion occurs. Property
 * and event lists are copied into editable collections and then stripped of layout and naming
 * entries. The stripping is skipped when the container found from the component's Site is an
 * IDesignSupport with InnerControlsDesignSupport on. When stripping happens, a component that
 * implements ICustomDescriptorFilter then removes further names of its own.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.WinForms.Components;

using IDesignSupport = DesignSupport.IDesignSupport;
namespace Optima.Common.View.WinForms.Controls.Inner
{
    public class InnerControlTypeDecriptor : ICustomTypeDescriptor
    {
        /// <summary>
        /// The wrapped component: descriptions are read from it, and it is handed out as the owner
        /// of every property.
        /// </summary>
        private readonly Component control;
        /// <summary>
        /// The component seen as ICustomDescriptorFilter, or null when its type does not implement
        /// that interface; hasFilter caches that null check.
        /// </summary>
        private readonly ICustomDescriptorFilter filter;
        private readonly bool hasFilter;

        public InnerControlTypeDecriptor(Component control)
        {
            filter = null;
            hasFilter = false;
            this.control = control;
            filter = control as ICustomDescriptorFilter;
            hasFilter = filter != null;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(control, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(control, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(control, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(control, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(control, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(control, true);
        }

        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(control, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return FilterEvents(TypeDescriptor.GetEvents(control, attributes, true));
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return FilterEvents(TypeDescriptor.GetEvents(control, true));
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return FilterProperties(TypeDescriptor.GetProperties(control, attributes, true));
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return FilterProperties(TypeDescriptor.GetProperties(control, true));
        }

        /// <summary>
        /// The descriptors were obtained from the wrapped component, so the component, not this
        /// descriptor, is the object they read and write.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return control;
        }

        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection a)
        {
            // TypeDescriptor returns a read-only collection, and Remove on it would throw; copying
            // into a new collection gives one that can be edited without touching the cached
            // original.
            PropertyDescriptor[] array = new PropertyDescriptor[a.Count];
            a.CopyTo(array, 0);
            a = new PropertyDescriptorCollection(array);
            // The lookup runs on every call, so the result follows the container the component is
            // sited in at that moment. When no IDesignSupport container is found, the layout
            // entries are hidden.
            IDesignSupport designSupport = ContainerControlFinder.GetContainerControl(control.Site) as IDesignSupport;
            if (designSupport == null || !designSupport.InnerControlsDesignSupport)
            {
                RemoveLayoutProperties(a);
            }

            return a;
        }

        private EventDescriptorCollection FilterEvents(EventDescriptorCollection a)
        {
            // CopyTo is reached through the non-generic IList view of the events, and the copy is
            // then wrapped in an editable collection, as in FilterProperties.
            System.Collections.IList list = a;
            EventDescriptor[] array = new EventDescriptor[a.Count];
            list.CopyTo(array, 0);
            a = new EventDescriptorCollection(array);
            IDesignSupport designSupport = ContainerControlFinder.GetContainerControl(control.Site) as IDesignSupport;
            if (designSupport == null || !designSupport.InnerControlsDesignSupport)
            {
                RemoveLayoutEvents(a);
            }

            return a;
        }

        /// <summary>
        /// Drops events about position, size, docking, spacing, parent, enabled state, visibility
        /// and tab order.
        /// </summary>
        private void RemoveLayoutEvents(EventDescriptorCollection a)
        {
            a.Remove("DockChanged");
            a.Remove("LocationChanged");
            a.Remove("EnabledChanged");
            a.Remove("SizeChanged");
            a.Remove("ClientSizeChanged");
            a.Remove("MarginChanged");
            a.Remove("PaddingChanged");
            a.Remove("ParentChanged");
            a.Remove("Resize");
            a.Remove("Layout");
            a.Remove("Move");
            a.Remove("VisibleChanged");
            a.Remove("TabIndexChanged");
            // Runs after the fixed list, so the component's filter sees only what is left; it can
            // remove more names but cannot bring back one removed above.
            if (hasFilter)
            {
                filter.FilterEvents(a);
            }
        }

        /// <summary>
        /// Hides the naming and designer entries Name, Modifiers, Locked and GenerateMember,
        /// together with sizing, border, position, docking, spacing, parent, visibility and
        /// tab-order properties.
        /// </summary>
        private void RemoveLayoutProperties(PropertyDescriptorCollection a)
        {
            a.Remove("(Name)");
            a.Remove("Name");
            a.Remove("Modifiers");
            a.Remove("Locked");
            a.Remove("GenerateMember");
            a.Remove("AutoSize");
            a.Remove("AutoSizeInLayoutControl");
            a.Remove("BorderStyle");
            a.Remove("Dock");
            a.Remove("MaximumSize");
            a.Remove("MinimumSize");
            a.Remove("Location");
            a.Remove("Margin");
            a.Remove("Padding");
            a.Remove("Height");
            a.Remove("Parent");
            a.Remove("Visible");
            a.Remove("Locked");
            a.Remove("TabIndex");
            if (hasFilter)
            {
                filter.FilterProperties(a);
            }
        }
    }
}
