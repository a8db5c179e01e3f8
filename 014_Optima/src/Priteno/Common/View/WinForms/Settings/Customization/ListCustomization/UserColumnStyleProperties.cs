/*
 * Holds the font colour and font style of a column style, with change notification and a compact
 * text form. ToString writes "AARRGGBB;style", or an empty string when both parts match Default,
 * and Parse reads that form back. The colour is also exposed as two integers: a KnownColor number,
 * or an ARGB value for a colour that is not known.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Priteno.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class UserColumnStyleProperties :INotifyPropertyChanged
    {
        /// <summary>
        /// Shared instance with an empty colour and the Regular style. IsDefault and
        /// FontColorToString compare against it, and Parse returns this very instance for empty
        /// input.
        /// </summary>
        static public readonly UserColumnStyleProperties Default=
            new UserColumnStyleProperties();

        #region FontColor Property

        Color _FontColor=Color.Empty;

        public System.Drawing.Color FontColor
        {
            get { return _FontColor; }
            set
            {
                if (value != _FontColor)
                {
                    _FontColor= value;
                    OnPropertyChanged("FontColor");
                }
            }
        }
        
        public int FontKnownColor
        {
            // ToKnownColor gives 0 for a colour that is not a known colour, and setting 0 yields
            // Color.Empty.
            get { return (int)FontColor.ToKnownColor(); }
            set { FontColor = value == 0 ? Color.Empty: Color.FromKnownColor((KnownColor)value); }
        }

        [DefaultValue(0)]
        public int FontNotKnownColor
        {
            // Known colours and the empty colour both read as 0; any other colour reads as its
            // ARGB value.
            get { return FontColor.IsKnownColor? 0 : FontColor.ToArgb(); }
            // FromArgb never produces a known colour, even when the value matches one.
            set { FontColor = Color.FromArgb(value); }
        }
        #endregion

        #region FontStyle Property

        System.Drawing.FontStyle _FontStyle= System.Drawing.FontStyle.Regular;

        public System.Drawing.FontStyle FontStyle
        {
            get { return _FontStyle; }
            set
            {
                if (value != _FontStyle)
                {
                    _FontStyle= value;
                    OnPropertyChanged("FontStyle");
                }
            }
        }

        #endregion
        public bool IsDefault
        {
            get
            {
                // Color.Equals also compares how a colour was made, so only Color.Empty matches
                // the default colour, not FromArgb(0).
                return _FontColor.Equals(Default.FontColor) && FontStyle == Default.FontStyle;
            }
        }

        public override string ToString()
        {
            // Example: Color.FromArgb(255, 0, 0) with Bold gives "FFFF0000;1", and an empty colour
            // with Italic gives ";2".
            return IsDefault? string.Empty :
                FontColorToString() + ';' + (int)FontStyle;
        }

        /// <summary>
        /// Przetwarza serializowany łańcuch stylu na postać instancji
        /// </summary>
        /// <param name="value">Zapisany w postaci serializowanej styl</param>
        /// <returns>Instancja opisująca styl</returns>
        /// <exception cref="FormatException">Styl został uszkodzony</exception>
        public static UserColumnStyleProperties Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Returns the shared Default instance itself, not a new one.
                return UserColumnStyleProperties.Default;
            }
            else
            {
                string[] args = value.Split(';');
                if (args.Length!= 2)
                {
                    // Exactly one separator is required, so "FFFF0000" alone or "a;b;c" fails
                    // here.
                    throw new FormatException();
                }
                UserColumnStyleProperties result= new UserColumnStyleProperties();

                string cvFC = args[0];
                if (!string.IsNullOrEmpty(cvFC))
                {
                    // Parsed as hex into a signed int: "FFFF0000" becomes -65536, which FromArgb
                    // reads as opaque red. Bad hex makes Convert throw.
                    int argb = Convert.ToInt32(cvFC, 16);
                    result.FontColor = System.Drawing.Color.FromArgb(argb);
                }
                else
                {
                    result.FontColor = System.Drawing.Color.Empty;
                }
                string cvFS = args[1];
                int fs = Convert.ToInt32(cvFS);
                // The integer is cast without a range check, so a combined value such as 3 comes
                // through as Bold and Italic.
                result.FontStyle = (System.Drawing.FontStyle)fs;
                return result;
            }

        }

        private string FontColorToString()
        {
            // Eight upper-case hex digits with alpha first; the empty colour writes nothing.
            return _FontColor.Equals(Default.FontColor) ? string.Empty : FontColor.ToArgb().ToString("X8");
        }

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        #endregion
    }
    
}
