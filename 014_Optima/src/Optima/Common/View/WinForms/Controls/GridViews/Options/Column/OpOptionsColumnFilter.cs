/*
 * Extends the grid column filter options with a per-column override of the auto-filter condition,
 * a designer-only default condition, and two flags for the filter row editor. Once the override is
 * set to anything other than Default, it is written into the base condition and from then on
 * blocks writes through AutoFilterCondition, so defaults cannot replace it. The two flags raise
 * Changed only when their value really changes. Assign copies the base options first, then these
 * extra fields.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Columns;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Column
{
    /// <summary>
    /// Opcje filtra dla kolumny
    /// </summary>
    /// <remarks>
    /// Wprowadzone głównie do zmiany domyślnego sposobu (zawiera/zaczyna się od), który jest zbyt niespodziewany dla użytkownika
    /// </remarks>
    public class OpOptionsColumnFilter : OptionsColumnFilter
    {
        /// <summary>
        /// Default means no override is active; any other value pins the base condition and makes
        /// the AutoFilterCondition setter ignore writes.
        /// </summary>
        private AutoFilterCondition autoFilterConditionOverride = AutoFilterCondition.Default;
        private AutoFilterCondition defaultAutoFilterConditionValueProperty = AutoFilterCondition.Default;
        private bool useUniqueValuesDropDownAsFilterRowEditor;
        private bool overrideDropdownFilterRowEditorWithTextBox = true;

        /// <inheritdoc />
        public OpOptionsColumnFilter(GridColumn column)
            : base(column)
        {
            // Filtering starts switched off, which matches the DefaultValue(false) on the
            // AllowFilter override, so the designer sees an untouched column as default.
            AllowFilter = false;
        }

        /// <summary>
        /// Zdarzenie zmiany opcji
        /// </summary>
        public event BaseOptionChangedEventHandler Changed
        {
            // Handlers go straight onto the base ChangedCore event, so RaiseOnChanged in the flag
            // setters reaches them.
            add { ChangedCore += value; }
            remove { ChangedCore -= value; }
        }

        /// <summary>
        /// Dotyczy opcji ustawienia <see cref="OptionsColumnFilter"/>
        /// </summary>
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AllowFilter
        {
            get => base.AllowFilter;
            set => base.AllowFilter = value;
        }

        /// <summary>
        /// Ustawienie tej właściwości na wartość inną niż <see cref="AutoFilterCondition.Default"/> spowoduje ustawienie <see cref="AutoFilterCondition"/> 
        /// na tą wartość oraz zignorowanie globalnych ustawień filtra (zawiera / zaczyna się od)
        /// </summary>
        [DefaultValue(AutoFilterCondition.Default)]
        [Description("Ustawienie tej właściwości na wartość inną niż Default spowoduje ustawienie AutoFilterCondition na tą wartość oraz zignorowanie globalnych ustawień filtra (zawiera / zaczyna się od)")]
        public AutoFilterCondition AutoFilterConditionOverride
        {
            get => autoFilterConditionOverride;
            set
            {
                autoFilterConditionOverride = value;
                // Example: setting Like writes Like into the base. Setting Default afterwards
                // leaves the base condition at Like and only reopens AutoFilterCondition for
                // writes.
                if (autoFilterConditionOverride != AutoFilterCondition.Default)
                {
                    base.AutoFilterCondition = value;
                }
            }
        }

        /// <inheritdoc />
        public override AutoFilterCondition AutoFilterCondition
        {
            get => base.AutoFilterCondition;
            set
            {
                // While an override is active, the write is dropped without error; with override
                // Like, assigning Contains leaves Like.
                if (AutoFilterConditionOverride == AutoFilterCondition.Default)
                {
                    base.AutoFilterCondition = value;
                }
            }
        }

        /// <summary>
        /// Found by name through the ShouldSerialize/Reset pattern of System.ComponentModel. Both
        /// methods forward by reflection to the base class methods of the same name, so
        /// serialization follows the base rules.
        /// </summary>
        private bool ShouldSerializeAutoFilterCondition()
        {
            return (bool)ReflectionHelper.InvokeMethod(typeof(OptionsColumnFilter), this, "ShouldSerializeAutoFilterCondition");
        }

        private void ResetAutoFilterCondition()
        {
            ReflectionHelper.InvokeMethod(typeof(OptionsColumnFilter), this, "ResetAutoFilterCondition");
        }

        /// <summary>
        /// Tylko dla deserializacji - nie używać w kodzie
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AutoFilterCondition DefaultAutoFilterCondition
        {
            get => defaultAutoFilterConditionValueProperty;
            set
            {
                // Only a condition that still equals the old default follows the new one. With old
                // default Like and condition Like, setting Contains gives Contains; a condition of
                // Equals stays Equals. The write goes through AutoFilterCondition, so an active
                // override still wins.
                if (AutoFilterCondition == defaultAutoFilterConditionValueProperty)
                {
                    AutoFilterCondition = value;
                }

                defaultAutoFilterConditionValueProperty = value;
            }
        }

        /// <summary>
        /// Określa, czy jako edytor w wierszu filtra używać dropa z wszystkimi unikatowymi wartościami kolumny
        /// </summary>
        [Description("Określa, czy jako edytor w wierszu filtra używać dropa z wszystkimi unikatowymi wartościami kolumny")]
        [DefaultValue(false)]
        public bool UseUniqueValuesDropDownAsFilterRowEditor
        {
            get { return useUniqueValuesDropDownAsFilterRowEditor; }
            set
            {
                // Returning on an unchanged value stops no-op writes from firing Changed; past
                // this check the old value is always the negation of the new one, as the event
                // arguments assume.
                if (value == useUniqueValuesDropDownAsFilterRowEditor) return;
                useUniqueValuesDropDownAsFilterRowEditor = value;
                RaiseOnChanged(new BaseOptionChangedEventArgs("UseUniqueValuesDropDownAsFilterRowEditor", !value, value));
            }
        }

        /// <summary>
        /// Określa, czy edytor w wierszu filtra będący dropdownem powinien być nadpisany przez textbox
        /// </summary>
        [Description("Określa, czy edytor w wierszu filtra będący dropdownem powinien być nadpisany przez textbox")]
        [DefaultValue(true)]
        public bool OverrideDropdownFilterRowEditorWithTextBox
        {
            get { return overrideDropdownFilterRowEditorWithTextBox; }
            set
            {
                if (value == overrideDropdownFilterRowEditorWithTextBox) return;
                overrideDropdownFilterRowEditorWithTextBox = value;
                RaiseOnChanged(new BaseOptionChangedEventArgs("OverrideDropdownFilterRowEditorWithTextBox", !value, value));
            }
        }

        /// <inheritdoc/>
        public override void Assign(BaseOptions options)
        {
            // EndUpdate sits in finally, so the update count stays balanced even if a copy throws.
            BeginUpdate();
            try
            {
                base.Assign(options);

                // A source of any other options type contributes only the base settings.
                var filter = options as OpOptionsColumnFilter;
                if (filter != null)
                {
                    // Fields are written directly, bypassing the setters. The override therefore
                    // does not rewrite the base condition, which base.Assign has already copied,
                    // and no per-flag Changed event is raised.
                    autoFilterConditionOverride = filter.AutoFilterConditionOverride;
                    defaultAutoFilterConditionValueProperty = filter.DefaultAutoFilterCondition;
                    useUniqueValuesDropDownAsFilterRowEditor = filter.UseUniqueValuesDropDownAsFilterRowEditor;
                    overrideDropdownFilterRowEditorWithTextBox = filter.OverrideDropdownFilterRowEditorWithTextBox;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
