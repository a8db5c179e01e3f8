/*
 * List column for editable attribute values: settable field names for definition, value and
 * formatted value, plus SetDefaults and ResetDefaults.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IEditableAttributeValueListColumn : IListColumn
  { 
    string EditableAttributeDefinitionFieldName { get; set; }
    string EditableAttributeValueFieldName { get; set; }
    string EditableAttributeValueFormattedFieldName { get; set; }
    void SetDefaults();
    void ResetDefaults();
  }
}
