/*
 * Selection options for the custom tree list. They add checkbox-driven multi-selection alongside
 * the DevExpress MultiSelect option, which is off by default, and an optional binding of checkbox
 * state to a data field with configurable checked, unchecked and indeterminate values.
 * CheckBoxMultiSelect mirrors its value into the owning tree list's ShowCheckBoxes, so it needs
 * the tree list passed to the constructor. Whether binding is active is not stored but derived
 * from CheckBoxFieldName being non-empty.
 */
using DevExpress.XtraTreeList;
using Priteno.Common.View.WinForms.ViewResources;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsSelectionBase : TreeListOptionsSelection
    {
        private bool _checkBoxMultiSelect;
        /// <summary>
        /// The owning tree list, used here only by the CheckBoxMultiSelect setter.
        /// </summary>
        private readonly OpTreeListBase _treeList;
        private string _checkBoxFieldName;
        private object _checkBoxCheckedValue;
        private object _checkBoxUncheckedValue;
        private object _checkBoxUnIndeterminateValue;
        private bool _checkBoxAllowSelectInvisibleNodes;
        /// <summary>
        /// The boxed ints 1, 0 and 1 match the DefaultValue attributes on the three value
        /// properties. MultiSelect is set to false to match its declared default.
        /// </summary>
        public OpTreeListOptionsSelectionBase(OpTreeListBase treeList)
        {
            _checkBoxMultiSelect = false;
            _treeList = null;
            _checkBoxFieldName = string.Empty;
            _checkBoxCheckedValue = 1;
            _checkBoxUncheckedValue = 0;
            _checkBoxUnIndeterminateValue = 1;
            _checkBoxAllowSelectInvisibleNodes = false;
            _treeList = treeList;
            MultiSelect = false;
        }

        /// <summary>
        /// ShowCheckBoxes is written on every set, even when the value is unchanged, so the setter
        /// also reasserts checkbox visibility if it was changed elsewhere. MultiSelect is not
        /// touched.
        /// </summary>
        [Description("Określa czy możliwe jest wielokrotne zaznaczenie za pomocą CheckBoxów")]
        [DefaultValue(false)]
        public virtual bool CheckBoxMultiSelect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkBoxMultiSelect; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _checkBoxMultiSelect = value;
                _treeList.OptionsView.ShowCheckBoxes = value;
            }
        }

        [DefaultValue(false)]
        public override bool MultiSelect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.MultiSelect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.MultiSelect = value;
            }
        }

        /// <summary>
        /// Read-only and hidden from the property grid. It is true for any non-empty field name,
        /// including whitespace; null or "" gives false.
        /// </summary>
        [Browsable(false)]
        public bool CheckBoxBinding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !string.IsNullOrEmpty(CheckBoxFieldName); }
        }

        /// <summary>
        /// Stored without validation; any non-empty value makes CheckBoxBinding true.
        /// </summary>
        [DefaultValue("")]
        public string CheckBoxFieldName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkBoxFieldName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _checkBoxFieldName = value; }
        }

        /// <summary>
        /// Typed as object so any value can be picked in the property grid through the DevExpress
        /// object editor. The default is a boxed int, matching DefaultValue(1).
        /// </summary>
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(1)]
        public object CheckBoxCheckedValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkBoxCheckedValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _checkBoxCheckedValue = value; }
        }

        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        [DefaultValue(0)]
        public object CheckBoxUncheckedValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkBoxUncheckedValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _checkBoxUncheckedValue = value; }
        }

        [DefaultValue(1)]
        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        public object CheckBoxUnIndeterminateValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkBoxUnIndeterminateValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _checkBoxUnIndeterminateValue = value; }
        }

        /// <summary>
        /// Notifies only on a real change: BooleanChanged passes the property name and the new
        /// value, and setting the same value raises nothing.
        /// </summary>
        [Description("Określa, czy węzły zaznaczone checkboxem mają pozostawać zaznaczone po ich odfiltrowaniu")]
        [DefaultValue(false)]
        public bool CheckBoxAllowSelectInvisibleNodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _checkBoxAllowSelectInvisibleNodes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == _checkBoxAllowSelectInvisibleNodes)
                    return;

                _checkBoxAllowSelectInvisibleNodes = value;
                BooleanChanged(nameof(CheckBoxAllowSelectInvisibleNodes), _checkBoxAllowSelectInvisibleNodes);
            }
        }
    }
}
