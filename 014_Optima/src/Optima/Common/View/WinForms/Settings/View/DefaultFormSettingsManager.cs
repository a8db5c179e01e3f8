/*
 * Saves and restores a persistable view's window placement and its controls' settings against an
 * IViewSettings object. SaveSettings records maximized state, size and location only for
 * auto-persisting maximizable views, and skips that in single-window mode unless the form opts in;
 * it then always rebuilds the view's persisted-control dictionary from the controls. LoadSettings
 * mirrors this: it applies the window placement, then hands each stored entry back to the control
 * whose name matches. The version given to the constructor is assigned to version-dependent
 * controls before each save or load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.ViewStorage;

namespace Optima.Common.View.WinForms.Settings.View
{
    public class DefaultFormSettingsManager
    {
        #region fields
        private readonly Version currentVersion;
        #endregion

        public DefaultFormSettingsManager(Version currentVersion)
        {
            this.currentVersion = currentVersion;
        }

        public void SaveSettings(IPersistableView view, IViewSettings viewSettings)
        {
            if (view.AutoPersistSettings && view is IMaximizableView) //uložené nastavení pozice je rozumné pouze pro okna, co se dají maximalizovat
            {
                //v single window modu se neukládají základní nastavení okna
                if (!(view is OpForm && (view as OpForm).Context.GlobalSettings.Operator[Global.GlobalSettingId.SingleWindowMode] == Boolean.TrueString.ToString()) || (view as OpForm).SaveSettingsInSingleWindowMode)
                {
                    // Placement is saved unless the view is an OpForm whose operator setting for
                    // single-window mode equals "True"; in that mode it is still saved if the
                    // form's SaveSettingsInSingleWindowMode flag is set.
                    SaveMaximizedSettings(view as IMaximizableView, viewSettings);

                }       
            }
            // Control settings are saved regardless of AutoPersistSettings or whether the view can
            // be maximized.
            SaveControlsSettings(view, viewSettings);
        }

        public void LoadSettings(IPersistableView view, IViewSettings viewSettings)
        {
            if (view.AutoPersistSettings && view is IMaximizableView) //uložené nastavení pozice je rozumné pouze pro okna, co se dají maximalizovat
            {
                // Only the placement depends on these checks; control settings are applied below
                // for every view.
                ApplyStandardSettings(view as IMaximizableView, viewSettings as IViewSettings);
            }
            ApplyControlsSettings(view, viewSettings as IViewSettings);
        }

        private void ApplyStandardSettings(IMaximizableView view, IViewSettings viewSettings)
        {
            // The view must also be a Form, otherwise this cast throws. StartPosition is set to
            // Manual before any early return, so the form will honour an assigned Location instead
            // of positioning itself.
            Form form = (Form)view;
            form.StartPosition = FormStartPosition.Manual;

            // A borderless maximized OpForm keeps its own placement and ignores the stored values.
            if (view is OpForm && ((OpForm)view).maximizedBorderless)
                return;

            if (viewSettings.IsMaximized == null)//nemaximalizované formy - musí se nastavit location, kvuli splash screenu
                return;

            if(viewSettings.IsMaximized.Value) //maximalizované okno se uloží, jen pokud má maximalizaci povolenou 
            {
                if (form.MaximizeBox == true)
                {
                    // With IsMaximized true, Size and Location are expected to be stored as well;
                    // their values become OldSize and OldLocation while the window state is set to
                    // Maximized, and an OpForm is also maximized explicitly.
                    view.RealWindowState = FormWindowState.Maximized;
                    view.OldSize = viewSettings.Size.Value;
                    view.OldLocation = viewSettings.Location.Value;
                    if (view is OpForm)
                        (view as OpForm).Maximize();
                }
            }
            else//nastavení není maximalizovaný - u uložené form je velikost a pozice
            {
                //Explicitné nastavenie normálneho polohy okna ak je okno dockovane
                if (form.WindowState == FormWindowState.Maximized && (viewSettings.Location != null || viewSettings.Size != null))
                    form.WindowState = FormWindowState.Normal;

                 // The condition holds only for Sizable, SizableToolWindow and None border styles;
                 // for fixed borders the stored size is ignored.
                 if (viewSettings.Size != null)
                 {
                     //velikost okna jde nastavit pouze pokud je povolen resizing okna
                     if (!(form.FormBorderStyle != FormBorderStyle.Sizable && form.FormBorderStyle != FormBorderStyle.SizableToolWindow) || form.FormBorderStyle == FormBorderStyle.None)
                        form.Size = viewSettings.Size.Value;
                 }

                 if (viewSettings.Location != null)
                {
                    Point point = viewSettings.Location.Value;
                    if (!(form.MdiParent is IMdiContainer)) //otevřené v mdi formě - nastavuji pozici nezávisle na velikosti mdi formy
                    {
                        form.Location = point;
                    }
                    else
                    {
                        var mdiParent = ((IMdiContainer)(form.MdiParent)); //otevřené v mdi formě, nastaven form.Location je závislý na velikosti mdi formy
                        // The stored point is clamped so the form stays inside the MDI panel, e.g.
                        // with a panel width of 800 and a form width of 300, X = 600 becomes 500.
                        form.Location = new Point(
                            CheckAndCorrectValueFrame(point.X, mdiParent.MdiPanelSize.Width, form.Width),
                            CheckAndCorrectValueFrame(point.Y, mdiParent.MdiPanelSize.Height, form.Height));
                    }
                }
                else
                {
                    //Explicitné nastavenie normálneho polohy okna, ak chybí uložené nastavení
                    form.Location = new Point(0, 0);
                }
                
            }
        }

        /// <summary>
        /// Walks the stored entries rather than the controls; an entry with no matching control is
        /// ignored, and a matched control in Never or Ignore mode gets its Version set but does not
        /// load the values.
        /// </summary>
        void ApplyControlsSettings(IPersistableView view, IViewSettings viewSettings)
        {
            IPersistDefaultSettings persistedControl;
            var persistedControls = view.PersistedControls;
            var viewSettingsPC = (IViewSettingsPersistedCollections)viewSettings;
            var collectionSearcher = new CollectionSearcher();

            foreach (var controlSettings in viewSettingsPC.PersistedControlSettings)
            {
                persistedControl = collectionSearcher.FindControlByName(persistedControls, controlSettings.Key);
                if (persistedControl != null)
                {
                    var versionDependent = persistedControl as ISettingVersionDependent;
                    if (versionDependent != null)
                    {
                        versionDependent.Version = currentVersion;
                    }
                    if (!persistedControl.PersistenceMode.In(ControlSettingPersistenceMode.Never, ControlSettingPersistenceMode.Ignore))
                        persistedControl.LoadDefaultSettings(controlSettings.Value);
                }
            }
        }

        void SaveMaximizedSettings(IMaximizableView view, IViewSettings viewSettings)
        {
            ((ViewSettings)viewSettings).UpdateStandardSettings(view);
        }

        /// <summary>
        /// Builds a fresh dictionary and then replaces the stored one with it, so stored entries
        /// belonging to controls that are neither persisted nor kept by their mode are dropped. A
        /// single ControlSettings instance is reused and cleared for each control.
        /// </summary>
        void SaveControlsSettings(IPersistableView view, IViewSettings viewSettings)
        {
            var settingsManagerTool = new SettingsControlManager();
            var settingsPersisted = ((IViewSettingsPersistedCollections)viewSettings).PersistedControl;
            IDictionary<string, string> settings = new Dictionary<string, string>();
            ControlSettings controlSetting = new ControlSettings();
            bool autoPersistForChildren = view.AutoPersistSettingsForChildren;

            foreach (IPersistDefaultSettings persistedControl in view.PersistedControls)
            {
                Control control = (Control)persistedControl;
                settingsManagerTool.SetControl(control);
                string controlName = control.Name;
                if (settingsManagerTool.IsPersistable(autoPersistForChildren))
                {
                    // Clearing is required because controlSetting is shared; without it, keys
                    // written by the previous control would be saved under this control's name.
                    controlSetting.Clear();
                    var versionDependent = persistedControl as ISettingVersionDependent;
                    if (versionDependent != null)
                    {
                        versionDependent.Version = currentVersion;
                    }
                    persistedControl.SaveDefaultSettings(controlSetting);
                    foreach (var keyValuePair in controlSetting.Settings)
                    {
                        // Keys are flattened with the control name, e.g. control "grid" writing
                        // Default "x" and key "Width" "200" is stored as "grid" = "x" and
                        // "grid.Width" = "200".
                        if (String.IsNullOrEmpty(keyValuePair.Key))
                            settings[controlName] = keyValuePair.Value;
                        else
                            settings[controlName + "." + keyValuePair.Key] = keyValuePair.Value;
                    }
                }
                else
                {
                    // Such controls keep their previously stored entries unchanged; matching on
                    // the exact name or on name plus "." picks up "grid" and "grid.Width" but not
                    // "grid2".
                    if(persistedControl.PersistenceMode.In(ControlSettingPersistenceMode.PersistSameValueAsWasRestored, ControlSettingPersistenceMode.Ignore))
                    {
                        //viewSettings se jejich nové settings nepřepíší - má se to pamatovat jak je nastaveno dole, dáme je do settings, co se použije jako nově uložené
                        foreach (var pair in settingsPersisted)
                            if (pair.Key == controlName || pair.Key.StartsWith(controlName + "."))
                                settings.Add(pair);

                    }
                }
            }
            // Clearing has to wait until after the loop, because the branch above still reads the
            // old entries from settingsPersisted.
            settingsPersisted.Clear();

            foreach (var keyValuePair in settings)
                settingsPersisted.Add(keyValuePair);
        }

        /// <summary>
        /// Clamps a position a along an axis so a form of size c fits in a container of size b. For
        /// b = 800 and c = 300: a = -10 gives 0, a = 600 gives 500 (600 + 300 exceeds 800), a = 200
        /// stays 200, and c = 900 always gives 0.
        /// </summary>
        private int CheckAndCorrectValueFrame(int a, int b, int c)
        {
            //snad nejvíce záleží na width a height formy, tak o ně zakládám
            if (a < 0 || b < c) return 0;
            if (b < c + a) return b - c; //poslední možná pozice, musí se odečítat width či height
            return a;
        }
    }
}
