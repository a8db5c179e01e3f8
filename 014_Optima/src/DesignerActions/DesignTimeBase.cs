/*
 * A base smart-tag action list that, when built, takes the action UI, designer host, selection and
 * component-change services from the component's site and routes the change service's seven add,
 * remove, change and rename events to virtual handlers. Derived lists describe child components
 * through SubComponents, pairing each child with a name suffix and the host property that holds
 * it. Children are named "<host site name>_<suffix>". When the host is renamed, children still
 * carrying the old name follow it, and a child about to be removed is cleared from its host
 * property by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;

using Optima.Common.Helpers;

namespace DesignerActions
{
	[System.ComponentModel.Localizable(false)]
	internal class DesignTimeBase : DesignerActionList
	{
		private readonly DesignerActionUIService mSmart_UIService = null;
		private readonly IDesignerHost mDesignerHost = null;
		private readonly ISelectionService mSelectionService = null;
		private readonly IComponentChangeService mComponentChangeService = null;

		public DesignTimeBase(System.ComponentModel.IComponent component)
		 : base(component)
		{
			mSmart_UIService = null;
			mDesignerHost = null;
			mSelectionService = null;
			// Each lookup goes through the component's site, and the as-casts leave a field null
			// when a service is missing or of another type.
			mSmart_UIService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			mDesignerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
			mSelectionService = GetService(typeof(ISelectionService)) as ISelectionService;
			mComponentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			// Without a change service no handler below is ever called, so renames and removals
			// are not tracked.
			if (mComponentChangeService != null)
			{
				mComponentChangeService.ComponentRemoving += OnComponentRemoving;
				mComponentChangeService.ComponentRemoved += OnComponentRemoved;
				mComponentChangeService.ComponentAdded += OnComponentAdded;
				mComponentChangeService.ComponentAdding += OnComponentAdding;
				mComponentChangeService.ComponentChanged += OnComponentChanged;
				mComponentChangeService.ComponentChanging += OnComponentChanging;
				mComponentChangeService.ComponentRename += OnComponentRenamed;
			}
		}

		//Utility method to get access to the smart tag panel
		protected DesignerActionUIService GetDesignerActionUIService()
		{
			return mSmart_UIService;
		}

		//Utility method designer host
		protected IDesignerHost GetDesignerHost()
		{
			return mDesignerHost;
		}

		//Utility method selection service
		protected ISelectionService GetSelectionService()
		{
			return mSelectionService;
		}

		private IComponentChangeService GetComponentChangeService()
		{
			return mComponentChangeService;
		}


		/// <summary>
		/// Makes the smart-tag panel rebuild its items for this component so they reflect its
		/// current state.
		/// </summary>
		protected void RefreshActionPanel()
		{
			GetDesignerActionUIService().Refresh(Component);
		}

		protected void SelectComponents(IEnumerable<Control> controls)
		{
			mSelectionService.SetSelectedComponents(controls.ToArray());
		}

		/// <summary>
		/// For a host sited as "grid1" and name "Header" the child is created as "grid1_Header",
		/// through the designer host so it belongs to the design container.
		/// </summary>
		protected System.ComponentModel.IComponent CreateNamedComponent(Type controlType, string name)
		{
			string myName = BuildComponentName(name);

			System.ComponentModel.IComponent control = mDesignerHost.CreateComponent(controlType, myName);
			return control;
		}

		/// <summary>
		/// Needs the host component to be sited, since the prefix is its site name.
		/// </summary>
		protected string BuildComponentName(string suffix)
		{
			return JoinNames(Component.Site.Name, suffix);
		}

		protected string JoinNames(string value, string suffix)
		{
			return string.Format("{0}_{1}", value, suffix);
		}

		protected void RemoveComponent(System.ComponentModel.IComponent child)
		{
			mDesignerHost.DestroyComponent(child);
		}

		protected ContainerControl GetRootContainer()
		{
			return mDesignerHost.RootComponent as ContainerControl;
		}

		protected virtual void OnComponentChanging(object sender, ComponentChangingEventArgs e)
		{
		}


		/// <summary>
		/// Example: host renamed from grid1 to grid2, a child named grid1_Header with suffix Header
		/// becomes grid2_Header. A child renamed by hand no longer matches and keeps its name. Null
		/// keys are skipped.
		/// </summary>
		protected virtual void OnComponentRenamed(object sender, ComponentRenameEventArgs args)
		{
			if (args.Component == Component)
			{
				foreach (var pair in SubComponents)
				{
					if (pair.Key != null && pair.Key.Site.Name == JoinNames(args.OldName, pair.Value.GetNameSuffix()))
					{
						pair.Key.Site.Name = JoinNames(args.NewName, pair.Value.GetNameSuffix());
					}
				}
			}
		}

		
		protected virtual void OnComponentChanged(object sender, ComponentChangedEventArgs e)
		{
		}


		protected virtual void OnComponentAdding(object sender, ComponentEventArgs e)
		{
		}

		
		protected virtual void OnComponentAdded(object sender, ComponentEventArgs e)
		{
		}
		
		protected virtual void OnComponentRemoved(object sender, ComponentEventArgs e)
		{
		}
		
		/// <summary>
		/// Removing fires before the child is gone, so the host property that points at it is set
		/// to null while the child still exists.
		/// </summary>
		protected virtual void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			// if a sub component would be deleted, remove it from the parent control
			if (SubComponents.ContainsKey(e.Component))
			{
				var subComponentDescriptor = SubComponents[e.Component];
				var host = Component;
				
				ReflectionHelper.SetProperty(host, subComponentDescriptor.GetPropertyName(), null);
			}
		}

		/// <summary>
		/// The base list is empty, so rename and removal handling do nothing until a derived class
		/// overrides this.
		/// </summary>
		protected virtual IDictionary<System.ComponentModel.IComponent, SubComponentInfo> SubComponents
		{
			get { return new Dictionary<System.ComponentModel.IComponent, SubComponentInfo>(); }
		}

		/// <summary>
		/// Holds one child, the suffix used in its name and the host property name used to clear
		/// it.
		/// </summary>
		protected class SubComponentInfo
		{
			private string mNameSuffix;
			private string mPropertyName;
			private System.ComponentModel.IComponent mComponent;

			public SubComponentInfo(System.ComponentModel.IComponent value, string nameSuffix, string propertyName)
			{
				mComponent = value;
				mNameSuffix = nameSuffix;
				mPropertyName = propertyName;
			}

			public System.ComponentModel.IComponent GetComponent()
			{
				return mComponent;
			}

			public string GetPropertyName()
			{
				return mPropertyName;
			}

			public string GetNameSuffix()
			{
				return mNameSuffix;
			}
		}
	}
}
