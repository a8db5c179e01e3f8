/*
 * Flat, XML-serializable copy of one view's settings. The snapshot constructor reads the placement
 * and both persisted dictionaries from a settings object, and ConstructViewSettings writes them
 * back into another one. For XML, the nullable placement fields are exposed as the string
 * attributes Max, X, Y, W and H, where an empty string stands for null. Control and operator pairs
 * become repeated C and O elements.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Optima.Common.View.WinForms.Settings.Converters;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public class ViewSettingMiddleMan
    {
        private bool? isMaximized;
        private Point? location;
        private Size? size;
        private List<BaseStorageSetting> controlSettings;
        private List<BaseStorageSetting> operatorSettings;
        private ViewId viewId;
        /// <summary>
        /// Initialized for every constructor, including the parameterless one XmlSerializer uses,
        /// so ConstructViewSettings works after loading.
        /// </summary>
        private readonly DictionaryStorageListConverter converter = new DictionaryStorageListConverter();

        public ViewSettingMiddleMan()
        {
        }

        public ViewSettingMiddleMan(IViewSettingsPersistedCollections viewSettings, ViewId viewId)
        {
            this.viewId = viewId;
            isMaximized = viewSettings.IsMaximized;
            location = viewSettings.Location;
            size = viewSettings.Size;
            // The dictionary contents are copied into new lists here, so later edits to the view's
            // dictionaries do not reach this snapshot.
            controlSettings = converter.ToStorageList(viewSettings.PersistedControl);
            operatorSettings = converter.ToStorageList(viewSettings.PersistedOperator);
        }

        public void ConstructViewSettings(IViewSettingsPersistedCollections viewSettings)
        {
            viewSettings.IsMaximized = isMaximized;
            viewSettings.Location = location;
            viewSettings.Size = size;
            // Pairs are merged into the target's existing dictionaries rather than replacing them.
            converter.ToDictionary(controlSettings, viewSettings.PersistedControl);
            converter.ToDictionary(operatorSettings, viewSettings.PersistedOperator);
        }

        /// <summary>
        /// Written as the name of the enum member.
        /// </summary>
        [XmlAttribute("Id")]
        public ViewId ViewId
        {
            get { return viewId; }
            set { viewId = value; }
        }

        [XmlAttribute("Max")]
        public string IsMaximized
        {
            get
            {
                // Null becomes an empty attribute; otherwise bool.ToString gives "True" or
                // "False".
                if (isMaximized == null)
                    return string.Empty;
                else
                    return isMaximized.Value.ToString();
            }
            set
            {
                if (value == string.Empty)
                {
                    isMaximized = null;
                }
                else
                {
                    // Only the exact text "True" counts as true; "False", "true" and "1" all give
                    // false.
                    isMaximized = (bool.TrueString == value);
                }
            }
        }

        [XmlAttribute("X")]
        public string X
        {
            get
            {
                if (location == null)
                    return string.Empty;
                else
                    return location.Value.X.ToString();
            }
            set
            {
                // An empty X clears the whole point, Y included.
                if (value == string.Empty)
                {
                    location = null;
                }
                else
                {
                    location = new Point();
                    location = new Point(int.Parse(value), location.Value.Y);
                }
            }
        }

        [XmlAttribute("Y")]
        public string Y
        {
            get
            {
                if (location == null)
                    return string.Empty;
                else
                    return location.Value.Y.ToString();
            }
            set
            {
                // An empty Y likewise clears the whole point.
                if (value == string.Empty)
                {
                    location = null;
                }
                else
                {
                    // Keeps an X that is already set, starting from a zero point if there is none,
                    // so X "10" followed by Y "20" yields (10, 20). Non-numeric text makes
                    // int.Parse throw FormatException.
                    if (location == null)
                        location = new Point();
                    location = new Point(location.Value.X, int.Parse(value));
                }
            }
        }

        [XmlAttribute("W")]
        public string Width
        {
            get
            {
                if (size == null)
                    return string.Empty;
                else
                    return size.Value.Width.ToString();
            }
            set
            {
                if (value == string.Empty)
                {
                    size = null;
                }
                else
                {
                    size = new Size();
                    size = new Size(int.Parse(value), size.Value.Height);
                }
            }
        }

        [XmlAttribute("H")]
        public string Height
        {
            get
            {
                if (size == null)
                    return string.Empty;
                else
                    return size.Value.Height.ToString();
            }
            set
            {
                if (value == string.Empty)
                {
                    size = null;
                }
                else
                {
                    // Keeps a Width that is already set, so W "800" followed by H "600" yields 800
                    // x 600.
                    if (size == null)
                        size = new Size();
                    size = new Size(size.Value.Width, int.Parse(value));
                }
            }
        }

        /// <summary>
        /// Each control pair is a separate C element with no wrapping element; Oper does the same
        /// with O elements.
        /// </summary>
        [XmlElement("C")]
        public List<BaseStorageSetting> Control
        {
            get { return controlSettings; }
            set
            {
                controlSettings = value;
            }
        }

        [XmlElement("O")]
        public List<BaseStorageSetting> Oper
        {
            get { return operatorSettings; }
            set
            {
                operatorSettings = value;
            }
        }
    }
}
