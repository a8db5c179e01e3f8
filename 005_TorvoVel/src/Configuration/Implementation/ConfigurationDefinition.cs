/*
 * Carries per-field presentation settings for a configuration entry: a caption and visibility flag
 * for each value slot, a choice of combo box, checkbox or drag field, bounds, multiline and
 * decimal switches, custom value lists and a display format. It is a plain property bag with no
 * logic, and every member is an auto-property with no initializer. A new instance therefore has
 * null captions, lists and bounds and false flags until someone fills them.
 */
using System.Collections.Generic;

namespace TorvoVel.Configuration.Implementation
{
    public class ConfigurationDefinition : IConfigurationDefinition
    {
        public string AccountId_Caption { get; set; }
        public bool AccountId_Visible { get; set; }
        public bool AccountIdComboBox_Visible { get; set; }
        public string Code { get; set; }
        public string Configuration_DisplayStringFormat { get; set; }
        public string CourierDeliveryTypeId_Caption { get; set; }
        public bool CourierDeliveryTypeId_Visible { get; set; }
        public string CourierTypeId_Caption { get; set; }
        public bool CourierTypeId_Visible { get; set; }
        public string DateTimeValue2_Caption { get; set; }
        public bool DateTimeValue2_Visible { get; set; }
        public string DateTimeValue_Caption { get; set; }
        public bool DateTimeValue_Visible { get; set; }
        public string Description { get; set; }
        public string ExternalId_Caption { get; set; }
        public bool ExternalId_Visible { get; set; }
        public string IntValue2_Caption { get; set; }
        public bool IntValue2_Visible { get; set; }
        
        /// <summary>
        /// Several of these IntValue2 combo box flags can be true at once; nothing in this class
        /// limits the choice to one picker.
        /// </summary>
        public bool IntValue2ComboBox_AttributeClass_Visible { get; set; }
        public bool IntValue2ComboBox_AppView_Visible { get; set; }
        public bool IntValue2ComboBox_DocumentType_Visible { get; set; }
        public bool IntValue2ComboBox_Custom_Visible { get; set; }
        public bool IntValue2ComboBox_Source_Visible { get; set; }
        public bool IntValue2Boolean_Visible { get; set; }
        public bool IntValue2ComboBox_DocumentRealizationType_Visible { get; set; }
        /// <summary>
        /// Both bounds are nullable and can be left unset independently; nothing here checks that
        /// the minimum does not exceed the maximum.
        /// </summary>
        public int? IntValue2_MinValue { get; set; }
        public int? IntValue2_MaxValue { get; set; }
        public bool IntValue2ComboBox_ApplyDisplayAsStringValue { get; set; }
        /// <summary>
        /// Each pair maps a text Key to an integer Value. The list starts null, so callers must
        /// create it before adding to it and check for null before reading it.
        /// </summary>
        public List<KeyValuePair<string, int>> IntValue2ComboBox_Custom_Values { get; set; }

        public string IntValue_Caption { get; set; }
        public bool IntValue_Visible { get; set; }
        public bool IntValueBoolean_Visible { get; set; }
        public bool IntValueComboBox_DocumentType_Visible { get; set; }
        public bool IntValueComboBox_Localization_Visible { get; set; }
        public bool IntValueComboBox_PrintDefinition_Visible { get; set; }
        public bool IntValueComboBox_Articles_Visible { get; set; }
        public bool IntValueComboBox_Custom_Visible { get; set; }
        public bool IntValueComboBox_ApplyDisplayAsStringValue { get; set; }
        /// <summary>
        /// Same shape and null start as IntValue2ComboBox_Custom_Values, but for the IntValue slot.
        /// </summary>
        public List<KeyValuePair<string, int>> IntValueComboBox_Custom_Values { get; set; }

        public string ModuleId_Caption { get; set; }
        public bool ModuleId_Visible { get; set; }
        public string NumericValue2_Caption { get; set; }
        public bool NumericValue2_Visible { get; set; }
        public bool NumericValue2_DisallowDecimal { get; set; }
        public bool NumericValue2Boolean_Visible { get; set; }
        /// <summary>
        /// Independent of the combo box and boolean flags above; enabling it does not clear any of
        /// them.
        /// </summary>
        public bool CheckedList_Visible { get; set; }
        public bool CheckedList_Sources_Visible { get; set; }
        public string NumericValue_Caption { get; set; }
        public bool NumericValue_Visible { get; set; }
        public bool NumericValue_DisallowDecimal { get; set; }
        public string StringValue2_Caption { get; set; }
        public bool StringValue2_Multiline { get; set; }
        public bool StringValue2_Visible { get; set; }
        public string StringValue_Caption { get; set; }
        public bool StringValue_Multiline { get; set; }
        public bool StringValueDrag_Visible { get; set; }
        public string StringValueDrag_Caption { get; set; }
        public bool StringValue_Visible { get; set; }
        /// <summary>
        /// Only a flag stored with the definition; no encoding happens in this class.
        /// </summary>
        public bool StringValue_EncodeOnSave { get; set; }
        public string StringValue3List_Caption { get; set; }
        public bool StringValue3SearchType_Visible { get; set; }
    }
}
