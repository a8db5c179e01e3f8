/*
 * Keeps the application font size in step with the operator's global settings and pushes font
 * changes to the ribbon bars and the main view. LoadSettings reads the stored size into
 * FontFactory, and SetDefaultSetting stores the current size when none is saved. Each
 * FontFactory.CurrentFontChanged event, subscribed in the constructor until Dispose, is forwarded
 * through OnCurrentFontChanged.
 */
using DevExpress.Utils.Design;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.LookAndFeel;
using Optima.Common.View.WinForms.Settings.Global;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class FontController : IDisposable
    {
        /// <summary>
        /// True only while the FontSize setter assigns FontFactory.CurrentFontSize, so derived code
        /// running during that assignment can tell the change came from the stored settings.
        /// </summary>
        protected bool fromSettings = false;
        readonly ViewContext viewContext;
        protected readonly OpBaseMainView mainView;

        protected GlobalViewSettingsCollection Settings => Context.GlobalSettings.Operator;

        protected float FontSize
        {
            get => FontFactory.CurrentFontSize;
            set
            {
                fromSettings = true;
                try
                {
                    FontFactory.CurrentFontSize = value;
                }
                finally
                {
                    fromSettings = false;
                }
            }
        }
        public FontController(OpBaseMainView mainView, ViewContext context)
        {
            viewContext = context;
            this.mainView = mainView;
            FontFactory.CurrentFontChanged += FontFactory_CurrentFontChanged;
        }

        protected ViewContext Context => viewContext;

        void FontFactory_CurrentFontChanged(object sender, EventArgs e)
        {
            OnCurrentFontChanged();
        }

        protected virtual void OnCurrentFontChanged()
        {
            mainView.BeginInvoke((Action)(() => DevExpress.XtraBars.BarAndDockingController.Default.AppearancesBar.ItemsFont = FontFactory.CurrentFont));

            mainView.Invoke(new Action(() => mainView.OnCurrentFontChanged())); // invoke, aby zachowac kolejnosc wykonywania (ItemsFont -> OnCurrentFontChanged)
        }

        public void LoadSettings()
        {
            // Style changes are held off while the size is applied, and they are resumed even if
            // the assignment throws.
            OpUserLookAndFeelDefault.SuspendStyleChange();
            try
            {
                // A value that doesn't parse falls back to the default font's size. Parsing uses
                // the current culture, matching how SetDefaultSetting writes the value with
                // ToString.
                FontSize = float.TryParse(Settings[GlobalSettingId.Font], out float fontSize) ? fontSize : FontFactory.DefaultFont.Size;
            }
            finally
            {
                OpUserLookAndFeelDefault.ResumeStyleChange();
            }
        }

        public void SetDefaultSetting()
        {
            if (!Settings.Contains(GlobalSettingId.Font))
            {
                Settings[GlobalSettingId.Font] = FontSize.ToString();
            }
        }

        public virtual void Dispose()
        {
            FontFactory.CurrentFontChanged -= FontFactory_CurrentFontChanged;
        }
    }
}
