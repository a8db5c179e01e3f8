using System;
using System.ComponentModel.Design;

namespace Optima.Common.View.WinForms.Design.Editors
{
    /// <summary>
    /// Property-grid editor of a validation rule's list of validated controls: the list is edited
    /// in the standard collection dialog.
    /// </summary>
    public class OpValidatingControlListUITypeEditor : CollectionEditor
    {
        public OpValidatingControlListUITypeEditor(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// Property-grid editor of a rule's list of validated list columns.
    /// </summary>
    public class OpValidatingColumnListUITypeEditor : CollectionEditor
    {
        public OpValidatingColumnListUITypeEditor(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// Property-grid editor of the validation rules a control carries.
    /// </summary>
    public class OpValidationRulesUITypeEditor : CollectionEditor
    {
        public OpValidationRulesUITypeEditor(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// Property-grid editor of the validation rules of a list column.
    /// </summary>
    public class OpListValidationRulesUITypeEditor : CollectionEditor
    {
        public OpListValidationRulesUITypeEditor(Type type)
            : base(type)
        {
        }
    }
}
