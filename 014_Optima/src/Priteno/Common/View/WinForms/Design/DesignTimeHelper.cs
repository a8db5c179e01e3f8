/*
 * Creates a component of a given type, registering it with the designer host and letting its
 * designer initialize it when a host is present, or building a plain instance otherwise, and
 * pushes the design-time look and feel onto a component.
 */
using DevExpress.LookAndFeel;
using DevExpress.LookAndFeel.Design;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Priteno.Common.View.WinForms.Design
{
    public class DesignTimeHelper
    {
        public static object CreateComponent(IDesignerHost host, Type type, string name)
        {
            if (name == null)
            {
                name = string.Empty;
            }
            if (host != null && typeof(IComponent).IsAssignableFrom(type))
            {
                IComponent component = null;
                // An empty name leaves naming to the host, which then picks a unique name.
                component = (name != string.Empty) ? host.CreateComponent(type, name) : host.CreateComponent(type);
                IDesigner designer = host.GetDesigner(component);
                (designer as ComponentDesigner)?.InitializeNewComponent(new Hashtable());
                return component;
            }
            // Without a host, or for a type that is not an IComponent, the object is built through
            // its public parameterless constructor and is not sited.
            return Activator.CreateInstance(type);
        }

        public static void UpdateDesignTimeLookAndFeel(IComponent component)
        {
            (UserLookAndFeel.Default as UserLookAndFeelDefault).UpdateDesignTimeLookAndFeelEx(component);
        }
    }
}
