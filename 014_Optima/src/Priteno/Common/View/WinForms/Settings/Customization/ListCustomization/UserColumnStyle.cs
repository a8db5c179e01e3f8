/*
 * Holds one conditional column style for XML settings: a condition paired with font properties,
 * with one PropertyChanged event that covers both. Any change inside the condition is raised again
 * as Condition, and any change inside the properties as Properties. A listener on the style
 * therefore sees edits made to either child. The font colour is stored as two integer attributes,
 * and the font style is stored through the UserColumnFontStyles enum.
 */
using System.Xml.Serialization;

using UserColumnFontStyles = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnFontStyles;
namespace Priteno.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType]
    public class UserColumnStyle :System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field. The setter keeps this style's PropertyChanged subscription on whichever
        /// condition is current.
        /// </summary>
        UserColumnStyleCondition cnd;
        [XmlElement]
        public UserColumnStyleCondition Condition
        {
            get
            {
                return cnd;
            }
            set
            {
                // The check compares references, so assigning an equal but distinct condition
                // still swaps the subscriptions and raises Condition. The old handler is removed
                // first, so a replaced condition no longer notifies this style.
                if (!object.ReferenceEquals(value, cnd))
                {
                    if (cnd != null)
                    {
                        cnd.PropertyChanged -= Condition_PropertyChanged;
                    }
                    cnd = value;
                    if (cnd != null)
                    {
                        cnd.PropertyChanged += Condition_PropertyChanged;
                    }
                    OnPropertyChanged(nameof(Condition));
                }
            }
        }

        /// <summary>
        /// Created once and never replaced, so the constructor subscribes to it only once. It is
        /// kept out of the XML and saved through the font attributes below.
        /// </summary>
        readonly UserColumnStyleProperties prp = new UserColumnStyleProperties();

        [XmlIgnore]
        public UserColumnStyleProperties Properties
        {
            get { return prp; }
        }

        [XmlIgnore]
        public System.Drawing.Color FontColor
        {
            get { return Properties.FontColor; }
            set { Properties.FontColor = value; }
        }
        [System.ComponentModel.DefaultValue(0)]
        [XmlAttribute]
        public int FontKnownColor
        {
            get { return Properties.FontKnownColor; }
            set { Properties.FontKnownColor = value; }
        }
        /// <summary>
        /// Zero is the declared default, so XmlSerializer writes this attribute only when it is not
        /// zero. For a known or empty colour the value comes from FontKnownColor instead.
        /// </summary>
        [XmlAttribute]
        [System.ComponentModel.DefaultValue(0)]
        public int FontNotKnownColor
        {
            get { return Properties.FontNotKnownColor; }
            set { Properties.FontNotKnownColor = value; }
        }
        [System.ComponentModel.DefaultValue(0)]
        [XmlAttribute]
        public UserColumnFontStyles FontStyle
        {
            // Both directions are plain numeric casts, so the two enums are linked only by their
            // underlying values.
            get { return (UserColumnFontStyles)Properties.FontStyle; }
            set { Properties.FontStyle = (System.Drawing.FontStyle)value; }
        }

        void Condition_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Condition));
        }
        void Properties_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Properties));
        }


        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.ComponentModel.Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        #endregion

        public UserColumnStyle()
        {
            // Assigning through the setter rather than the field attaches the change handler to
            // the initial condition.
            Condition = new UserColumnStyleCondition();
            prp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Properties_PropertyChanged);
        }
    }
}
