/*
 * Forces a chosen DataSourceUpdateMode onto data bindings as they are added to one control's
 * DataBindings collection. The constructor stores the mode and the property names, can make the
 * mode the collection's default, and subscribes to CollectionChanging. From then on, the handler
 * rewrites the mode of each newly added Binding whose property is enforced. Dispose removes that
 * subscription, and after that later bindings are left alone.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Pilnuje, aby włączone właściwości miały ustawioną opcję DataSourceUpdateMode
	/// </summary>
	[Localizable(false)]
	public class BindingEnforcer : IBindingEnforcer, IDisposable
	{
		private readonly Control control;
		private readonly DataSourceUpdateMode updateMode;
		/// <summary>
		/// Names of the enforced properties. An empty list means that every added binding is
		/// enforced.
		/// </summary>
		private readonly List<string> enforcedProperties = new List<string>();

		public BindingEnforcer(Control control, DataSourceUpdateMode updateMode, params string[] enforcedProperties)
            : this(control, updateMode, true, enforcedProperties) { }

        public BindingEnforcer(Control control, DataSourceUpdateMode updateMode, Boolean useUpdateModeAsDefault, params string[] enforcedProperties)
		{
            this.control = control;
            this.updateMode = updateMode;
            this.enforcedProperties.AddRange(enforcedProperties);

            // With the default set, bindings created without an explicit mode also get updateMode,
            // whatever their property.
            if(useUpdateModeAsDefault){
                this.control.DataBindings.DefaultDataSourceUpdateMode = updateMode;
            }

            this.control.DataBindings.CollectionChanging += CollectionChangingHandler;
        }

        /// <summary>
        /// Only bindings added after this call are affected. Duplicate names do no harm, because
        /// the handler only checks Contains.
        /// </summary>
        public void AddEnforcedProperties(params string[] enforcedProperties)
        {
            this.enforcedProperties.AddRange(enforcedProperties);
        }

        void CollectionChangingHandler(object sender, CollectionChangeEventArgs e)
        {
            // Only additions are handled, so bindings that already existed when the enforcer was
            // constructed keep their mode.
            if (e.Action == CollectionChangeAction.Add)
            {
                Binding binding = e.Element as Binding;
                if (binding != null && (this.enforcedProperties.Contains(binding.PropertyName) || this.enforcedProperties.Count == 0))
                {
                    binding.DataSourceUpdateMode = this.updateMode;
                }
            }
        }

        public void Dispose()
        {
            this.control.DataBindings.CollectionChanging -= CollectionChangingHandler;
        }
	}
}
