/*
 * Holds the settings of one input mask, which PictureParser fills in from a picture string.
 * Properties are serialized as XML attributes, and the DefaultValue attributes decide which of
 * them are written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;


namespace Optima.Common.Logic.Filters.Parser
{
    [Localizable(false)]
    public class Mask
    {
        #region Pola prywatne

        private MaskType maskType;

        private string value;

        private int maxLength;

        private bool autoComplete;

        private bool useInDisplayMode;

        private string nullText;

        private string placeholder;

        private bool allowNegativeValues;

        #endregion Pola prywatne

        #region Konstruktor

        /// <summary>
        /// Sets the same defaults as the DefaultValue attributes, and XmlSerializer omits
        /// properties still at those values, so keep the two in step. MaxLength stays 0 and
        /// AutoComplete false from the field defaults.
        /// </summary>
        public Mask()
        {
            this.UseInDisplayMode = true;
            this.MaskType = MaskType.None;
            this.Value = string.Empty;
            this.PlaceHolder = "_";
        }

        #endregion Konstruktor

        #region Implementacja IMask

        /// <summary>
        /// Serialized under the attribute name Type, not the property name.
        /// </summary>
        [DefaultValue(MaskType.None)]
        [Description("Typ maski")]
        [XmlAttribute("Type")]
        public MaskType MaskType
        {
            get { return maskType; }
            set { maskType = value; }
        }

        [XmlAttribute]
        [DefaultValue("")]
        [Description("Wartość maski")]
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        [DefaultValue(0)]
        [Description("Maksymalna długość wprowadzanego wyrażenia")]
        [XmlAttribute]
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        [DefaultValue(false)]
        [Description("Definiuje czy maska ma automatycznie uzupełniać wpisywane wartości")]
        [XmlAttribute]
        public bool AutoComplete
        {
            get { return autoComplete; }
            set { autoComplete = value; }
        }

        [XmlAttribute]
        [DefaultValue(true)]
        [Description("Definiuje czy maska ma być używana przy formatowaniu wyświetlania")]
        public bool UseInDisplayMode
        {
            get { return useInDisplayMode; }
            set { useInDisplayMode = value; }
        }

        [DefaultValue("")]
        [Description("Definiuje wyświetlany tekstu, gdy wartość jest nullem")]
        [XmlAttribute]
        public string NullText
        {
            get { return nullText; }
            set { this.nullText = value; }
        }

        /// <summary>
        /// PictureParser changes this to "0" for numeric pictures and for simple pictures that
        /// contain &lt; or #; otherwise the "_" from the constructor stays.
        /// </summary>
        [XmlAttribute]
        [Description("Definiuje znak, oznaczający miejsce na wpisanie czegoś")]
        [DefaultValue("_")]
        public string PlaceHolder
        {
            get { return placeholder; }
            set { this.placeholder = value; }
        }

        /// <summary>
        /// Not serialized, so a deserialized mask has false here even when PictureParser set it for
        /// a numeric picture.
        /// </summary>
        [XmlIgnore]
        public bool AllowNegativeValues
        {
            get { return allowNegativeValues; }
            set { this.allowNegativeValues = value; }
        }

        #endregion Implementacja IMask

        /// <summary>
        /// Gives MaxLength:MaskType:Value; a new Mask prints "0:None:".
        /// </summary>
        public override string ToString()
        {
            return MaxLength + ":" + MaskType + ":" + this.Value;
        }
    }
}
