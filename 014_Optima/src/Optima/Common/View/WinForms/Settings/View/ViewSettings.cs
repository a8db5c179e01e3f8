/*
 * Holds one view's window placement and its persisted string values. Location, size and maximized
 * state are nullable, with null meaning not recorded. Every constructor first calls
 * InitializeInternalObjects to reset them and to create two dictionaries: one for operator values,
 * also reachable through the Operator collection built from it, and one for per-control values.
 * Control keys have the form "controlName.property", which PersistedControlSettings splits into
 * one ControlSettings per control name.
 */
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.View
{
    public class ViewSettings : IViewSettingsPersistedCollections, IViewSettings, ISettingsResetable
    {
        private Point? location;
        private Size? size;
        private bool? isMaximized;
        private readonly List<ColumnChoiceCustomizationSettingsInfo> columnChoiceSettings = new List<ColumnChoiceCustomizationSettingsInfo>();

        private IDictionary<string, string> dictOperatorInternal;
        private IDictionary<string, string> dictControlInternal;
        private ViewSettingsCollection collection;

        public ViewSettings(Point? location, Size? size, bool? isMaximized)
        {
            InitializeInternalObjects();
            this.location = location;
            this.size = size;
            this.isMaximized = isMaximized;
        }

        /// <summary>
        /// Only controls implementing IMaximizableView have their current placement captured; any
        /// other control leaves all three values null.
        /// </summary>
        public ViewSettings(Control control)
        {
            InitializeInternalObjects();
            if (control is IMaximizableView)
            {
                UpdateStandardSettings(control as IMaximizableView);
            }
        }

        public ViewSettings()
        {
            InitializeInternalObjects();
        }

        #region IViewSettings Members

        public Point? Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public Size? Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public bool? IsMaximized
        {
            get
            {
                return isMaximized;
            }
            set
            {
                isMaximized = value;
            }
        }

        public ViewSettingsCollection Operator
        {
            get
            {
                return collection;
            }
        }

        #endregion

        #region IViewSettingsPersistedCollections Members

        public IDictionary<string, string> PersistedOperator
        {
            get { return dictOperatorInternal; }
        }

        public IDictionary<string, string> PersistedControl
        {
            get { return dictControlInternal; }
        }

        /// <summary>
        /// Built anew on every read from dictControlInternal. For example, keys "grid.Width" and
        /// "grid.Sort" become one ControlSettings under "grid" holding Width and Sort. Changes to
        /// the returned dictionary are not stored back.
        /// </summary>
        public IDictionary<string, ControlSettings> PersistedControlSettings
        {
            get
            {
                IDictionary<string, ControlSettings> newDict = new Dictionary<string, ControlSettings>();

                string firstKey;
                string secondKey;
                foreach (KeyValuePair<string, string> item in dictControlInternal)
                {
                    SplitKey(item.Key, ".", out firstKey, out secondKey);
                    if (!newDict.ContainsKey(firstKey))
                        newDict[firstKey] = new ControlSettings();

                    newDict[firstKey][secondKey] = item.Value;
                }

                return newDict;
            }
        }

        #endregion

        /// <summary>
        /// Replaces the control dictionary with a new empty one, so a dictionary obtained earlier
        /// from PersistedControl is no longer the stored one. Operator values are kept.
        /// </summary>
        public void ClearAllControlSettings()
        {
            location = null;
            size = null;
            isMaximized = false;
            dictControlInternal = new Dictionary<string, string>();
        }

        public void UpdateStandardSettings(IMaximizableView maximizableView)
        {
            // Forms in borderless maximized mode leave the stored placement unchanged.
            if (maximizableView is OpForm && ((OpForm)maximizableView).maximizedBorderless)
                return;
            Control control = maximizableView as Control;
            // In the normal state the live bounds are stored. The maximized and minimized states
            // store the view's OldLocation and OldSize instead.
            if (maximizableView.RealWindowState == FormWindowState.Normal)
            {
                location = control.Location;
                size = control.Size;
                isMaximized = false;
            }

            if (maximizableView.RealWindowState == FormWindowState.Maximized)
            {
                location = maximizableView.OldLocation;
                size = maximizableView.OldSize;
                isMaximized = true;
            }

            if (maximizableView.RealWindowState == FormWindowState.Minimized)
            {
                location = maximizableView.OldLocation;
                size = maximizableView.OldSize;
                isMaximized = false;
            }
        }

        /// <summary>
        /// Matches only a key equal to the control's Name exactly, not keys of the form
        /// "name.property".
        /// </summary>
        public bool ContainsSettingsForControl(Control item)
        {
            return dictControlInternal.ContainsKey(item.Name);
        }

        #region Helpers

        private void InitializeInternalObjects()
        {
            location = null;
            size = null;
            isMaximized = null;

            dictOperatorInternal = new Dictionary<string, string>();
            dictControlInternal = new Dictionary<string, string>();
            // Operator is created from the same dictionary that PersistedOperator returns.
            collection = new ViewSettingsCollection(dictOperatorInternal);
        }

        private static void SplitKey(string a, string b, out string c, out string d)
        {
            // Splits at the first occurrence of the separator: "grid.Col.Width" gives "grid" and
            // "Col.Width", while "grid" gives "grid" and an empty second part.
            if (a.Contains(b))
            {
                var index = a.IndexOf(b);
                c = a.Substring(0, index);
                // Skipping to index + 1 passes over exactly one character, which matches the
                // one-character "." used by the caller.
                d = a.Substring(index + 1);
            }
            else
            {
                c = a;
                d = string.Empty;
            }
        }

        #endregion
    }
}
