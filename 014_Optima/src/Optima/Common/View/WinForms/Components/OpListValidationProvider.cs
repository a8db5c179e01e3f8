/*
 * Adds Required and ValidationRule extender properties to list columns (IListColumn) and checks
 * cell values against them. Per-column values sit in two strategy objects. Once EndInit has run,
 * every column holding either property gets its data viewer's ValidateColumnValue event hooked,
 * with one subscription per viewer, and the runtime setters hook, unhook and clear errors as
 * values change. Each check runs the shared required rule first and the column's own rule second.
 * A failure writes the error to the viewer, records the column in invalidColumns and raises
 * ValidationFailed, while a pass clears the error. Validate() repeats these checks for all columns
 * against each viewer's focused item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.ViewResources;

using OpListValidationProviderDesigner = Priteno.Common.View.WinForms.Design.Designers.OpListValidationProviderDesigner;
namespace Optima.Common.View.WinForms.Components {
    [ToolboxItem(true)]
    [Designer(typeof(OpListValidationProviderDesigner))]
    [ProvideProperty("Required", typeof(System.ComponentModel.Component))]
    [ProvideProperty("ValidationRule", typeof(System.ComponentModel.Component))]
    public class OpListValidationProvider : OpComponentView, IExtenderProvider, ISupportInitialize {
        /// <summary>
        /// Key for the ValidationFailed handler in the component's Events list.
        /// </summary>
        static readonly object validationFailedCustomEventCore = new object();
        readonly ExtenderProviderSerializationDecisionMakingStrategy<IListColumn, ValidationRuleBase> validationRule;
        readonly ExtenderProviderSerializationDecisionMakingStrategy<IListColumn, bool> required;
        /// <summary>
        /// A single rule shared by all Required columns, used both in edit-time checks and in full
        /// validation.
        /// </summary>
        readonly OpRequiredValidationRule defaultRule =
            new OpRequiredValidationRule("defaultEmptyRule") {
                ErrorText = OpValidationResources.DefaultEmptyErrorText,
                ErrorType = ErrorType.Default
            };

        /// <summary>
        /// Viewers that currently have OnValidateColumnValue attached; checked before subscribing
        /// so that no viewer is hooked twice.
        /// </summary>
        List<IEditableDataViewer> viewers = new List<IEditableDataViewer>();
        readonly List<IListColumn> invalidColumns = new List<IListColumn>();
        /// <summary>
        /// False while designer initialization runs, so the setters skip registering then. EndInit
        /// sets it and registers every column in one pass.
        /// </summary>
        bool serializationFinished = false;

        /// <summary>
        /// Initializes a new instance of the OpListValidationProvider class.
        /// </summary>
        public OpListValidationProvider() {
            validationRule = new ExtenderProviderSerializationDecisionMakingStrategy<IListColumn, ValidationRuleBase>(null, false);
            required = new ExtenderProviderSerializationDecisionMakingStrategy<IListColumn, bool>(false, false);
        }

        /// <summary>
        /// Allows you to specify whether this component can provide its properties to the specified object.
        /// </summary>
        /// <returns>true if this object can provide its properties to the specified object; otherwise, false.</returns>
        public bool CanExtend(object extendee) {
            return extendee is IListColumn;
        }

        /// <summary>
        /// Signals that the object is being initialized.
        /// </summary>
        public void BeginInit() {
            validationRule.BeginInit();
            required.BeginInit();
        }

        /// <summary>
        /// Signals that the object has been initialized.
        /// </summary>
        public void EndInit() {
            validationRule.EndInit();
            required.EndInit();
            serializationFinished = true;
            // A column present in both strategies is passed twice, and RegisterControl ignores
            // viewers already in the list.
            foreach (IListColumn column in validationRule.Values.Keys)
                RegisterControl(column);
            foreach (IListColumn column in required.Values.Keys)
                RegisterControl(column);
        }

        /// <summary>
        /// Invoked when the associated data are invalid.
        /// </summary>
        [Category("Events")]
        public event EventHandler<ValidationColumnFailedEventArgs> ValidationFailed {
            // Handlers live in Component.Events rather than in a delegate field.
            add { Events.AddHandler(validationFailedCustomEventCore, value); }
            remove { Events.RemoveHandler(validationFailedCustomEventCore, value); }
        }

        /// <summary>
        /// Gets the validation rule that is to be used to validate the specified control's content.
        /// </summary>
        /// <param name="column">A column for which the validation rule is required.</param>
        [Editor(typeof(OpListValidationRulesUITypeEditor), typeof(UITypeEditor))]
        [Category("Data")]
        public virtual ValidationRuleBase GetValidationRule(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            // Anything that is not an IListColumn, including null, yields null.
            if (columnImplementation != null)
                return validationRule.GetValue(columnImplementation);
            return null;
        }

        /// <summary>
        /// Assigns the validation rule that will be used to validate the speified control`s content.
        /// </summary>
        /// <param name="column">A column to which attach validation rule.</param>
        /// <param name="rule">A validation rule that needs to be assigned.</param>
        public virtual void SetValidationRule(System.ComponentModel.Component column, ValidationRuleBase rule) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null) {
                validationRule.SetValue(columnImplementation, rule);
                // Event wiring happens only at run time. Before EndInit, even a non-null rule
                // takes the else branch: unregistering is tried and the column's error is cleared,
                // and EndInit registers the column later.
                if (!DesignModeCheck.DesignMode) {
                    if (rule != null && serializationFinished) {
                        RegisterControl(columnImplementation);
                    } else {
                        UnregisterControl(columnImplementation);
                        ValidColumn(columnImplementation);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value specifying whether the specified control`s content must be non-empty.
        /// </summary>
        /// <param name="column">A column for which to return the required property.</param>
        [Description("Czy kolumna ma być niepusta.")]
        [Category("Data")]
        public virtual bool GetRequired(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null)
                return required.GetValue(columnImplementation);
            return false;
        }

        /// <summary>
        /// Assigns a value specifying whether the specified control`s content must be non-empty.
        /// </summary>
        /// <param name="column">A column for which to assign the required property.</param>
        /// <param name="required">A boolean value that specifies whether the specified control`s 
        /// content must be non-empty.</param>
        [Category("Data")]
        [Description("Czy kolumna ma być niepusta.")]
        public virtual void SetRequired(System.ComponentModel.Component column, bool required) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null) {
                this.required.SetValue(columnImplementation, required);
                if (!DesignModeCheck.DesignMode) {
                    // Same pattern as SetValidationRule: turning Required off, or setting it
                    // before EndInit, clears the column's error at once.
                    if (required && serializationFinished) {
                        RegisterControl(columnImplementation);
                    } else {
                        UnregisterControl(columnImplementation);
                        ValidColumn(columnImplementation);
                    }
                }
            }
        }

        public virtual IList<IListColumn> GetInvalidColumns() {
            // The live list is returned, so callers see later changes, and any change they make
            // alters the provider's own record.
            return invalidColumns;
        }

        /// <summary>
        /// Returns false if any column fails. Columns that fail the required pass are skipped in
        /// the rule pass, because a passing rule would call ValidColumn and erase the required
        /// error. For example, an empty cell whose rule accepts empty values keeps the required
        /// message.
        /// </summary>
        public bool Validate() {
            var result = true;
            var failedRequired = new List<IListColumn>();
            foreach (var column in required.Values.Keys) {
                var validationRule = this.defaultRule;
                if (!Validate(column, validationRule)) {
                    result = false;
                    failedRequired.Add(column);
                }
            }
            foreach (var column in validationRule.Values.Keys) {
                if (failedRequired.Contains(column))
                    continue;
                var validationRule = this.validationRule.GetValue(column);
                if (!Validate(column, validationRule))
                    result = false;
            }
            return result;
        }

        bool Validate(IListColumn column, ValidationRuleBase validationRule) {
            // A null rule or a column without a viewer counts as valid, and the error is then
            // cleared when a viewer exists. The value checked is the cell of the viewer's focused
            // item, and no editor is passed to the rule.
            var viewer = column.DataViewer;
            if (validationRule != null && viewer != null) {
                if (!validationRule.Validate(null, viewer.GetCellValue(viewer.FocusedItem, column))) {
                    SetColumnError(column, validationRule.ErrorText, validationRule.ErrorType);
                    return false;
                }
            }
            ValidColumn(column);
            return true;
        }

        #region serialization

        /// <summary>
        /// Name-based designer hooks for the two extender properties. Components that are not
        /// columns are never serialized and are left alone on reset.
        /// </summary>
        bool ShouldSerializeRequired(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null)
                return required.ShouldSerializeValue(columnImplementation);
            return false;
        }

        void ResetRequired(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null) {
                required.ResetValue(columnImplementation);
            }
        }

        bool ShouldSerializeValidationRule(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null)
                return this.validationRule.ShouldSerializeValue(columnImplementation);
            return false;
        }

        void ResetValidationRule(System.ComponentModel.Component column) {
            var columnImplementation = column as IListColumn;
            if (columnImplementation != null) {
                validationRule.ResetValue(columnImplementation);
            }
        }

        #endregion

        void RegisterControl(IListColumn column) {
            // Columns without a data viewer are ignored, so their edits are not checked.
            var viewer = column.DataViewer;
            if (viewer != null && !viewers.Contains(viewer)) {
                viewer.ValidateColumnValue += OnValidateColumnValue;
                viewers.Add(viewer);
            }
        }

        void OnValidateColumnValue(object sender, ValidateListColumnValueEventArgs e) {
            // Handles edits in every column of a hooked viewer. Columns with neither property keep
            // their defaults of false and null, so they pass through untouched.
            if (DesignModeCheck.DesignMode)
                return;
            ValidationRuleBase rule = null;
            // A failing required check sets the error and returns, so the column's own rule is
            // skipped and cannot clear that error.
            if (GetRequired(e.Column as System.ComponentModel.Component)) {
                rule = this.defaultRule;
                if (rule.Validate(e.Editor, e.Value)) {
                    // e.Valid &= true leaves Valid as it was, so a false set earlier for this
                    // event is never turned back to true.
                    e.Valid &= true;
                    ValidColumn(e.Column);
                } else {
                    e.Valid = false;
                    e.ErrorText = rule.ErrorText;
                    e.ErrorType = rule.ErrorType;
                    SetColumnError(e.Column, e.ErrorText, e.ErrorType);
                    return;
                }
            }
            // Reached when the column is not Required or when its value passed the required rule.
            rule = GetValidationRule(e.Column as System.ComponentModel.Component);
            if (rule != null) {
                if (rule.Validate(e.Editor, e.Value)) {
                    e.Valid &= true;
                    ValidColumn(e.Column);
                } else {
                    e.Valid = false;
                    e.ErrorText = rule.ErrorText;
                    e.ErrorType = rule.ErrorType;
                    SetColumnError(e.Column, e.ErrorText, e.ErrorType);
                }
            }
        }

        void UnregisterControl(IListColumn column) {
            // Unhooks only viewers that RegisterControl hooked, and removes each one from the list
            // once.
            var viewer = column.DataViewer;
            if (viewer != null && viewers.Contains(viewer)) {
                //nie odrejestrowujemy zdarzeń, jeżeli dla widoku są ustawione inne reguły walidacji
                if (validationRule.Values.Keys.Any(o => o.DataViewer == viewer))
                    return;
                if (required.Values.Keys.Any(o => o.DataViewer == viewer))
                    return;
                viewer.ValidateColumnValue -= OnValidateColumnValue;
                viewers.Remove(viewer);
            }
        }

        void ValidColumn(IListColumn column) {
            // Clears the viewer's error by passing an empty string. A column without a viewer
            // stays in invalidColumns if it was there.
            var viewer = column.DataViewer;
            if (viewer != null) {                
                invalidColumns.RemoveIfContains(column);
                viewer.SetColumnError(column, String.Empty);
            }
        }

        void SetColumnError(IListColumn column, string error, ErrorType errorType) {
            // ValidationFailed is raised even when the column has no viewer, but only columns with
            // a viewer are recorded as invalid.
            var viewer = column.DataViewer;
            if (viewer != null) {
                viewer.SetColumnError(column, error, errorType);
                invalidColumns.AddIfNotContains(column);
            }
            OnValidationFailed(new ValidationColumnFailedEventArgs(column, error, errorType));
        }

        void OnValidationFailed(ValidationColumnFailedEventArgs e) {
            // Read from the Events list on each raise, so handlers added or removed later are
            // honoured.
            var handler = (EventHandler<ValidationColumnFailedEventArgs>)Events[validationFailedCustomEventCore];
            if (handler != null)
                handler(this, e);
        }
    }
}
