/*
 * Coordinates saving, loading and admin customization of per-view settings for WinForms views.
 * Plain view settings go through IViewSettingsRepository, keyed by ViewId, while
 * AdditionalSettings for customizable views go through IAdditionalSettingsRepository.
 * ShowCustomization loads the stored additional settings and shows AdditionalSettDesignView as a
 * dialog. On OK it writes the result to the repository, saves it through
 * AdditionalSettingsForAdminCustomization and applies it to the view. RestoreAdditionalSettings
 * applies stored settings later, but only in a logged-in session outside configuration mode.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Validation;
using Optima.Common.View.WinForms.Settings.View;
namespace Optima.Common.View.WinForms.Settings
{
    public class SettingsManager
    {
        /// <summary>
        /// Used only by ShowCustomization, for ViewManager.ShowDialog and as the context passed to
        /// the design dialog.
        /// </summary>
        private ViewContext viewContext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IViewSettingsRepository viewSettingsRepository;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IAdditionalSettingsRepository additionalSettingsRepository;
        public SettingsManager(IViewSettingsRepository viewSettingsRepository, IAdditionalSettingsRepository additionalSettingsRepository, ViewContext context)
        {
            this.ViewSettingsRepository = viewSettingsRepository;
            this.AdditionalSettingsRepository = additionalSettingsRepository;
            viewContext = context;
        }
        public IViewSettingsRepository ViewSettingsRepository { get { return viewSettingsRepository; } private set { viewSettingsRepository = value; } }
        public IAdditionalSettingsRepository AdditionalSettingsRepository { get { return additionalSettingsRepository; } private set { additionalSettingsRepository = value; } }
        public void LoadViewSettings(IPersistableView view)
        {
            view.LoadSuitableViewSettings();
        }
        /// <summary>
        /// The flag is checked again after SaveSuitableViewSettings. A view whose save turns
        /// AutoPersistSettings off is therefore not written to the repository.
        /// </summary>
        public void SaveViewSettings(IPersistableView view)
        {
            if (view.AutoPersistSettings)
            {
                view.SaveSuitableViewSettings();

                if (view.AutoPersistSettings)
                {
                    (ViewSettingsRepository).Add(view.ViewId, view.ViewSettings);
                }
            }
        }
        /// <summary>
        /// Does nothing unless the view is customizable, OptimaAccess is non-null and logged in,
        /// and configuration is not open. A ViewId with no stored settings also leaves the view
        /// untouched.
        /// </summary>
        public void RestoreAdditionalSettings(ICustomizableView customizableView)
        {
            IOptimaAccess optimaAccess = OptimaContext.Instance.OptimaAccess;
            if (customizableView.Customizable && optimaAccess != null && optimaAccess.IsLoggedIn && !OptimaContext.Instance.ConfigurationOpened)
            {
                AdditionalSettings additionalSettings = AdditionalSettingsRepository.Find(customizableView.ViewId);
                if (additionalSettings != null)
                {
                    additionalSettings.Apply(customizableView);
                }
            }
        }
        /// <summary>
        /// Returns true only when the dialog closes with OK. The wait cursor is shown while
        /// settings load and the previous cursor is put back while the dialog is open. The outer
        /// finally restores the cursor on every exit, exceptions included.
        /// </summary>
        public bool ShowCustomization(ICustomizableCommonView customizableView)
        {
            var currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var viewId = customizableView.ViewId;
                // A view with no stored settings starts from a new, empty AdditionalSettings.
                AdditionalSettings additionalSettings = GetAdditionalSettingsFromDatabase(viewId);
                ICustomizableView customizableConfigView = customizableView as ICustomizableView;
                // Only views that also implement ICustomizableView refresh the settings from their
                // current state and receive the Before/After apply callbacks.
                if (customizableConfigView != null)
                {
                    additionalSettings.UpdateSettings(customizableConfigView);
                }
                var context = OptimaContext.Instance;
                var settingsManager = new AdditionalSettingsForAdminCustomization(context, context.OptimaAccess.LoginInfo.OperatorID, additionalSettings, viewId);
                bool isSaved = false;
                using (AdditionalSettDesignView designView = new AdditionalSettDesignView(customizableView, viewContext, settingsManager.Settings))
                {
                    Cursor.Current = currentCursor;
                    if (viewContext.ViewManager.ShowDialog(designView) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // The repository write and Save both happen before Apply, so the settings
                        // remain stored even if applying them throws.
                        AdditionalSettingsRepository.Add(viewId, designView.CurrentSettings);
                        settingsManager.Save();
                        isSaved = true;
                        if (customizableConfigView != null)
                        {
                            customizableConfigView.BeforeCustomizationApply();
                        }
                        try
                        {
                            designView.CurrentSettings.Apply(customizableView);
                        }
                        finally
                        {
                            // Placed in finally so that AfterCustomizationApply still follows
                            // BeforeCustomizationApply when Apply fails.
                            if (customizableConfigView != null)
                            {
                                customizableConfigView.AfterCustomizationApply();
                            }
                        }
                    }
                }
                return isSaved;
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }
        private AdditionalSettings GetAdditionalSettingsFromDatabase(ViewId viewId)
        {
            AdditionalSettings additionalSettings = AdditionalSettingsRepository.Find(viewId);
            return additionalSettings ?? (new AdditionalSettings());
        }
        /// <summary>
        /// operatorId is passed unchanged to the repository lookup, together with the form's
        /// ViewId.
        /// </summary>
        public IViewSettings CreateSettings(OpForm form, int? operatorId)
        {
            return ViewSettingsRepository.Find(form.ViewId, operatorId);
        }
    }
}
