/*
 * Maps between editor format kinds, their localized display names and DevExpress editor settings.
 * The static constructor fills three lookup tables once: format type to resource name, the reverse
 * from name to format type, and parser mask types to DevExpress mask types. Apply on a FormatType
 * sets a TextEdit's mask and length directly. Apply on a Mask copies the mask's settings into
 * repository item properties, with an extra numeric step when the properties belong to a spin
 * editor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using MaskedSpinEdit;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.View.Enums;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Common
{
    public static class FormatTypeHelper
    {
        /// <summary>
        /// Filled only in the static constructor. The properties below return these same dictionary
        /// instances as IDictionary.
        /// </summary>
        private static readonly Dictionary<FormatType, string> formatTypeDict;
        private static readonly Dictionary<string, FormatType> formatTypeNamesDict;
        private static readonly Dictionary<MaskType, DevExpress.XtraEditors.Mask.MaskType> maskTypes;

        public static IDictionary<FormatType, string> FormatTypes { get { return formatTypeDict; } }
        public static IDictionary<string, FormatType> FormatTypeNames { get { return formatTypeNamesDict; } }

        public static DevExpress.Utils.FormatInfo GetFormatInfo(this FormatType type)
        {
           
            DevExpress.Utils.FormatInfo fi = new DevExpress.Utils.FormatInfo();
            return fi;
        }

        
        public static void Apply(this FormatType type, TextEdit edit)
        {
            // Types without a case here leave the editor unchanged.
            switch (type)
            {
                case FormatType.Text:
                case FormatType.Note:
                case FormatType.Telephone:
                case FormatType.Email:
                case FormatType.WWW:
                    edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                    // Plain Text allows 100 characters, while Note, Telephone, Email and WWW allow
                    // 255.
                    edit.Properties.MaxLength = type == FormatType.Text ? 100 : 255;
                    break;
                case FormatType.Integer:
                case FormatType.Decimal2:
                case FormatType.Decimal4:
                    // The offset (type − Integer) × 2 sets both the extra length and the decimal
                    // count, so the result depends on the enum order. Integer gives MaxLength 12
                    // and mask n0. A type one step after Integer would give MaxLength 14 and mask
                    // n2.
                    edit.Properties.MaxLength = 12 + ((int)type - (int)FormatType.Integer) * 2;
                    edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    edit.Properties.Mask.EditMask = "n" + (((int)type - (int)FormatType.Integer) * 2).ToString();
                    break;
                case FormatType.Date:
                    edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
                    // d is the current culture's short date pattern, typed with the caret
                    // advancing between date parts.
                    edit.Properties.Mask.EditMask = "d";
                    break;
            }
        }

        public static void Apply(this Mask mask, RepositoryItemTextEdit textProperties)
        {
            // The runtime type picks the path: spin-edit properties get the spin-specific
            // overload, and any other text properties get only the common mask settings. The cast
            // selects the private overload, because the static type alone would resolve back to
            // this method.
            if (textProperties is RepositoryItemSpinEdit)
            {
                mask.Apply((RepositoryItemSpinEdit)textProperties);
            }
            else
            {
                mask.ApplyMasekTextProperties(textProperties);
            }
        }

        private static void ApplyMasekTextProperties(this Mask mask, RepositoryItemTextEdit textProperties)
        {
            textProperties.Mask.AutoComplete = mask.AutoComplete ?
                                               DevExpress.XtraEditors.Mask.AutoCompleteType.Strong :
                                               DevExpress.XtraEditors.Mask.AutoCompleteType.None;
            // A mask type missing from maskTypes throws KeyNotFoundException here.
            textProperties.Mask.MaskType = maskTypes[mask.MaskType];
            textProperties.MaxLength = mask.MaxLength;
            textProperties.NullText = mask.NullText;
            // Only the first character of PlaceHolder is used, and a null or empty one falls back
            // to an underscore.
            textProperties.Mask.PlaceHolder = !string.IsNullOrEmpty(mask.PlaceHolder) ? mask.PlaceHolder[0] : '_';
            textProperties.Mask.UseMaskAsDisplayFormat = mask.UseInDisplayMode;
            textProperties.Mask.EditMask = mask.Value;            
        }

        private static void Apply(this Mask mask, RepositoryItemSpinEdit spinProperties)
        {
            // The common text settings come first. Only numeric masks then set MinValue and
            // MaxValue to 0 and construct a NegativeValueBlocker for these properties and this
            // mask; the instance is not stored here.
            mask.ApplyMasekTextProperties(spinProperties);
            if (mask.MaskType == MaskType.Numeric)
            {
                spinProperties.MinValue = spinProperties.MaxValue = 0;
                new NegativeValueBlocker(spinProperties, mask);
            }
        }



    
        static FormatTypeHelper()
        {
            // Each table is filled with Add, which throws ArgumentException on a duplicate key.
            // The reverse table therefore needs the nine resource strings to differ, or type
            // initialization fails and every later use of FormatTypeHelper throws
            // TypeInitializationException.
            formatTypeDict = new Dictionary<FormatType, string>();
            formatTypeDict.Add(FormatType.Text, FormatTypeResources.Text);
            formatTypeDict.Add(FormatType.Note, FormatTypeResources.Note);
            formatTypeDict.Add(FormatType.Date, FormatTypeResources.Date);
            formatTypeDict.Add(FormatType.Integer, FormatTypeResources.Integer);
            formatTypeDict.Add(FormatType.Decimal2, FormatTypeResources.Decimal2);
            formatTypeDict.Add(FormatType.Decimal4, FormatTypeResources.Decimal4);
            formatTypeDict.Add(FormatType.Telephone, FormatTypeResources.Telephone);
            formatTypeDict.Add(FormatType.Email, FormatTypeResources.Email);
            formatTypeDict.Add(FormatType.WWW, FormatTypeResources.WWW);
           
           
            formatTypeNamesDict = new Dictionary<string, FormatType>();
            formatTypeNamesDict.Add(FormatTypeResources.Text, FormatType.Text);
            formatTypeNamesDict.Add(FormatTypeResources.Note, FormatType.Note);
            formatTypeNamesDict.Add(FormatTypeResources.Date, FormatType.Date);
            formatTypeNamesDict.Add(FormatTypeResources.Integer, FormatType.Integer);
            formatTypeNamesDict.Add(FormatTypeResources.Decimal2, FormatType.Decimal2);
            formatTypeNamesDict.Add(FormatTypeResources.Decimal4, FormatType.Decimal4);
            formatTypeNamesDict.Add(FormatTypeResources.Telephone, FormatType.Telephone);
            formatTypeNamesDict.Add(FormatTypeResources.Email, FormatType.Email);
            formatTypeNamesDict.Add(FormatTypeResources.WWW, FormatType.WWW);
            // AdvancedDate, AdvancedTime, Date and Time (the parser's MaskType) all map to DateTimeAdvancingCaret.
            maskTypes = new Dictionary<MaskType, DevExpress.XtraEditors.Mask.MaskType>();
            maskTypes.Add(MaskType.AdvancedDate, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
            maskTypes.Add(MaskType.AdvancedTime, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
            // Custom, None, Numeric, Regex, Regular and Simple map to their like-named DevExpress
            // kinds. A parser mask type not added here cannot be applied.
            maskTypes.Add(MaskType.Custom, DevExpress.XtraEditors.Mask.MaskType.Custom);
            maskTypes.Add(MaskType.Date, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
            maskTypes.Add(MaskType.None, DevExpress.XtraEditors.Mask.MaskType.None);
            maskTypes.Add(MaskType.Numeric, DevExpress.XtraEditors.Mask.MaskType.Numeric);
            maskTypes.Add(MaskType.Regex, DevExpress.XtraEditors.Mask.MaskType.RegEx);
            maskTypes.Add(MaskType.Regular, DevExpress.XtraEditors.Mask.MaskType.Regular);
            maskTypes.Add(MaskType.Simple, DevExpress.XtraEditors.Mask.MaskType.Simple);
            maskTypes.Add(MaskType.Time, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
        }
       
    }
}
