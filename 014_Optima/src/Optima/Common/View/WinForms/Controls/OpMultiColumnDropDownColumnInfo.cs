/*
 * Describes one column of a DevExpress multi-column lookup. Constructors pass settings to
 * LookUpColumnInfo, and two hidden string properties read and write FieldName and FormatString
 * through ResxHelper encoding.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using DevExpress.XtraEditors.Controls;

using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Design;

using OpDropDownGridColumnInfoTypeConverter = Priteno.Common.View.WinForms.Design.OpDropDownGridColumnInfoTypeConverter;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// This alias-named converter handles design-time conversion of the column; the alias takes
    /// precedence over the same-named type from the imported Design namespace.
    /// </summary>
    [TypeConverter(typeof(OpDropDownGridColumnInfoTypeConverter))]    
    public class OpMultiColumnDropDownColumnInfo : LookUpColumnInfo
    {
        public OpMultiColumnDropDownColumnInfo()
        {
        }
        public OpMultiColumnDropDownColumnInfo([Localizable(false)] string fieldName, int width, string caption) : base ( fieldName, width, caption)
        {
        }

        // The designers (OpIBardBackupStatusListView, UserColumnsSettingsView) give every column setting from resources.
        public OpMultiColumnDropDownColumnInfo([Localizable(false)] string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString, bool visible, DevExpress.Utils.HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
            : base(fieldName, caption, width, formatType, formatString, visible, alignment)
        {
            // The base constructor has no sort parameter, so the sort order is assigned after it
            // runs.
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Kept out of the property grid, IntelliSense and designer code serialization.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        public string FieldNameEncoded
        {
            // Holds no state of its own: the getter encodes the current FieldName, and the setter
            // decodes into FieldName.
            get => ResxHelper.EncodeNonLocalizableResource(FieldName);
            set => FieldName = ResxHelper.DecodeNonLocalizableResource(value);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FormatStringEncoded
        {
            // Mirrors FieldNameEncoded for FormatString.
            get => ResxHelper.EncodeNonLocalizableResource(FormatString);
            set => FormatString = ResxHelper.DecodeNonLocalizableResource(value);
        }
    }
}
