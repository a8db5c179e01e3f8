/*
 * Keeps the list form's details-panel flag and builds that panel. At design time, changing
 * ShowDetailsPanel asks the designer of the docking-support component to add or remove a container
 * group; at run time it only records the value. The form's OnLoad calls CreateDetailsPanel only
 * when the flag is set, so the flag must be set before the form loads. CreateDetailsPanel adds a
 * right-docked, auto-hidden panel through ListDockManager, stores it in DetailsPanel, then calls
 * SetupDetails for subclasses to fill it.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using ContainerGroupDesign;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Properties;

using OpDockManager = Optima.Common.View.WinForms.Components.OpDockManager;
using DesignModeCheck = Optima.Common.View.WinForms.DesignModeCheck;
namespace Priteno.Common.View.WinForms
{
    /// <summary>
    /// Formatka bazowa z ikonami list.
    /// </summary>
    public partial class OpBaseListForm
    {
        #region Delegates and Events

        #endregion Delegates and Events

        #region Nested Types

        #endregion Nested Types

        #region Structures

        #endregion Structures

        #region Constants

        #endregion Constants

        #region Static Fields

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Starts false, matching the DefaultValue attribute on ShowDetailsPanel.
        /// </summary>
        private bool _showDetailsPanel;

		#endregion Fields

		#region Events and Handlers

		#endregion Events and Handlers

		#region Overridden Properties

		#endregion Overridden Properties

		#region Properties

		/// <summary>
		/// Menedżer paneli dokowanych listy.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected virtual OpDockManager ListDockManager
		{
			// CreateDetailsPanel reads this property rather than the field, so an override
			// returning null makes it skip panel creation.
			get { return uxListDockManager; }
		}

		/// <summary>
		/// Panel zawierający szczegóły pozycji.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected DevExpress.XtraBars.Docking.DockPanel DetailsPanel { get; private set; }

        /// <summary>
        /// Czy wyświetlać panel szczegółów.
        /// </summary>
        [Category("List")]
        [DefaultValue(false)]
        [Description("Czy wyświetlać panel szczegółów pozycji")]
        public bool ShowDetailsPanel
        {
            get { return _showDetailsPanel; }
            set
            {
                // Assigning the current value returns early, so repeated assignments never add or
                // remove the designer group twice.
                if (value == _showDetailsPanel) { return; }
                _showDetailsPanel = value;

                // At run time the stored flag is all that matters; OnLoad reads it later.
                if (!DesignModeCheck.DesignMode) { return; }
                var host = uxFormDockingSupport.Site?.GetService(typeof(IDesignerHost)) as IDesignerHost;
                // If the component has no site, no designer host, or a designer of another type,
                // the result is null and the change stays flag-only.
                var designer = host?.GetDesigner(uxFormDockingSupport) as ContainerGroupDesigner;

                if (designer == null) { return; }

                if (_showDetailsPanel)
                {
                    designer.AddContainerGroup();
                }
                else
                {
                    designer.RemoveContainerGroup();
                }
            }
        }

		#endregion Properties

		#region Constructors

		#endregion Constructors

		#region Indexers

		#endregion Indexers

		#region Static Methods

		#endregion Static Methods

		#region Methods

		#region Public Methods

		#endregion Public Methods

		#region Private Methods

		#endregion Private Methods

		#region Utility Methods

		/// <summary>
		/// Nie pokazujemy domyślnie panelu szczegółów, pokazać go trzeba ręcznie.
		/// </summary>
		protected virtual void CreateDetailsPanel()
		{
			// w trybie projektowania będzie niepotrzeby panel
			if (DesignModeCheck.DesignMode || ListDockManager == null) { return; }

			var panel = ListDockManager.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Right);
			panel.Text = Optima.Common.View.WinForms.Properties.Resources.OpBaseListForm_DetailsPanel_Caption;
			// AutoHide leaves the panel collapsed to a tab on the right edge until the user opens
			// it.
			panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
			// Assigned before SetupDetails so overrides can reach the new panel through
			// DetailsPanel.
			DetailsPanel = panel;
			SetupDetails();
		}

		/// <summary>
		/// Ustawianie właściwości panelu szczegółów, do przesłonięcia w inherit.
		/// Wywoływane podczas tworzenia panelu szczegółów.
		/// </summary>
		protected virtual void SetupDetails()
		{
		}

		#endregion Utility Methods

		#endregion Methods
    }
}
