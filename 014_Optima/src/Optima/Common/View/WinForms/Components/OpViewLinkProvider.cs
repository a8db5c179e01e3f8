/*
 * Lets BarButtonItem and NavBarItem components be linked in the designer to a ViewId and an
 * optional parameter object. Setting an id other than None hooks the item's click event. A click
 * looks up the id and parameter and raises ViewLinkClick with them, leaving it to the subscriber
 * to open the view. The two values sit in separate dictionaries keyed by component, and a
 * parameter alone raises nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils.Editors;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("ViewParameter", typeof(Component))]
    [ProvideProperty("LinkedViewId", typeof(Component))]
    public class OpViewLinkProvider : Component, IExtenderProvider
    {
        /// <summary>
        /// Holds only components whose ViewId is not None; an entry here is what makes a click
        /// raise ViewLinkClick.
        /// </summary>
        private readonly IDictionary<Component, ViewId> _linkedViewIdExtender;
        /// <summary>
        /// Holds only non-null parameters, independently of the id map.
        /// </summary>
        private readonly IDictionary<Component, object> _viewParameterExtender;

        /// <summary>
        /// Raised for a click on a linked item, carrying its ViewId and parameter.
        /// </summary>
        public event EventHandler<OpViewLinkClickEventArgs> ViewLinkClick;

        [Description("Id widoku, który ma zostać automatycznie uruchomiony")]
        [Category("Behavior")]
        [DisplayName("LinkedViewId")]
        [DefaultValue(ViewId.None)]
        public ViewId GetLinkedViewId(Component component)
        {
            ViewId viewId;

            if (_linkedViewIdExtender.TryGetValue(component, out viewId))
            {
                return viewId;
            }

            // Unlinked components report None, which matches DefaultValue, so the designer does
            // not write a value for them.
            return ViewId.None;
        }

        [DefaultValue(ViewId.None)]
        [Category("Behavior")]
        public void SetLinkedViewId(Component component, ViewId viewId)
        {
            // An existing entry means a handler is already attached; detaching it first keeps one
            // handler. For example, setting ViewA then ViewB subscribes, then unsubscribes and
            // subscribes again, leaving one handler with ViewB stored.
            if (_linkedViewIdExtender.ContainsKey(component))
            {
                if (component is BarButtonItem)
                {
                    ((BarButtonItem)component).ItemClick -= OnClick;
                }
                else if (component is NavBarItem)
                {
                    ((NavBarItem)component).LinkClicked -= OnLinkClicked;
                }
            }
                        
            // None acts as unlink: the handler stays detached and the entry is removed.
            if (viewId != ViewId.None)
            {
                if (component is BarButtonItem)
                {
                    ((BarButtonItem)component).ItemClick += OnClick;
                }
                else if (component is NavBarItem)
                {
                    ((NavBarItem)component).LinkClicked += OnLinkClicked;
                }
                

                _linkedViewIdExtender[component] = viewId;
            }
            else
            {
                _linkedViewIdExtender.Remove(component);
            }
        }
        
        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // NavBar clicks report a link, so its item is passed on to find the mapping.
            OnSomeItemClicked(e.Link.Item);
        }

        private void OnClick(object sender, ItemClickEventArgs e)
        {
            OnSomeItemClicked(e.Item);
        }

        [DefaultValue(null)]
        [DisplayName("ViewParameter")]
        [Category("Behavior")]
        [Description("Parametr uruchamianego widoku")]
        [Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        public object GetViewParameter(Component component)
        {
            object param;

            if (_viewParameterExtender.TryGetValue(component, out param))
            {
                return param;
            }

            return null;
        }

        public void SetViewParameter(Component component, object parameter)
        {
            // A null parameter clears the entry; null for a component without an entry does
            // nothing.
            if (parameter == null && _viewParameterExtender.ContainsKey(component))
            {
                _viewParameterExtender.Remove(component);
            }
            else if (parameter != null)
            {
                _viewParameterExtender[component] = parameter;
            }
        }

        private void OnSomeItemClicked(Component sender)
        {
            var viewId = ViewId.None;

            // The event is raised only when the sender still has a link and there is at least one
            // subscriber; the parameter passed may be null.
            if (_linkedViewIdExtender.TryGetValue(sender, out viewId) && ViewLinkClick != null)
            {
                ViewLinkClick(this, new OpViewLinkClickEventArgs(viewId, GetViewParameter(sender)));
            }
        }

        public bool CanExtend(object extendee)
        {
            // The IInsensitiveToExtenderProvider check applies only to NavBarItem; any
            // BarButtonItem is extendable.
            return (extendee is BarButtonItem || 
                (extendee is NavBarItem && !(extendee is IInsensitiveToExtenderProvider)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _linkedViewIdExtender.Clear();
            }
        }

        public OpViewLinkProvider()
        {
            _linkedViewIdExtender = new Dictionary<Component, ViewId>();
            _viewParameterExtender = new Dictionary<Component, object>();
        }
    }
}
