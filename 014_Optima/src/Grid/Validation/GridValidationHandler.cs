/*
 * Decides the outcome of a DevExpress GridView's row-validation, invalid-value and invalid-row
 * events, using flags it keeps between events. OnValidateRow rejects a row while an error is
 * already shown or a forced validation is pending. Otherwise it lets ValidatingItem handlers on
 * the hosting OpSublistGrid cancel the row. OnInvalidRow then reports the failure through
 * ExceptionHelper, clears the force flag and locks the grid control. With column error
 * highlighting off, both exception events are suppressed with Ignore.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Grid.Validation
{
    internal class GridValidationHandler
    {
        private readonly GridView gridView;
        private bool columnErrorHighlight;
        private bool errorResolved;
        private bool skipCustomValidation;
        private bool errorAlreadyShowed;
        private bool isForceValidateRow;

        internal GridValidationHandler(GridView gridView)
        {
            this.gridView = gridView;

            columnErrorHighlight = false;
            errorResolved = false;
            skipCustomValidation = false;
            errorAlreadyShowed = false;
            isForceValidateRow = false;
        }

        /// <summary>
        /// Exposes columnErrorHighlight, which gates all error display in the two exception
        /// handlers.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetErrorHandlingEnabled()
        {
            return columnErrorHighlight;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetErrorHandlingEnabled(bool value)
        {
            columnErrorHighlight = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetSkipCustomValidation()
        {
            return skipCustomValidation;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetSkipCustomValidation(bool value)
        {
            skipCustomValidation = value;
        }

        /// <summary>
        /// Exposes isForceValidateRow; while it is set, the next ValidateRow fails even for a valid
        /// row, and OnInvalidRow clears it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetErrorRecoveryPending()
        {
            return isForceValidateRow;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void SetErrorRecoveryPending(bool value)
        {
            isForceValidateRow = value;
        }

        internal void OnValidateRow(ValidateRowEventArgs e)
        {
            // Each check runs only while the row is still valid, so the first reason found
            // decides; custom validation runs only when no flag applies.
            if (e.Valid && errorAlreadyShowed)
            {
                e.Valid = false;
            }

            if (e.Valid && isForceValidateRow)
            {
                e.Valid = false;
            }

            if (e.Valid)
            {
                // With any other kind of grid control, no custom validation runs and the row stays
                // valid.
                var gridControl = gridView.GridControl as OpSublistGrid;
                if (gridControl != null)
                {
                    // Handlers receive the row as a DataRow and reject it by setting Cancel.
                    var eventArgs = new Optima.Common.View.Presenters.ListEventArgs.ValidatingEditInPlaceListEventArgs(DataRowHelper.ConvertToDataRow(e.Row));
                    gridControl.RaiseValidatingItem(eventArgs);
                    e.Valid = !eventArgs.Cancel;
                }
            }
        }

        internal void OnInvalidValue(DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            // Ignore is the fallback when highlighting is off or the helper declines to show a
            // message.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;

            if (columnErrorHighlight)
            {
                if (ExceptionHelper.ShowInvalidValueMessage(e))
                {
                    e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
                }
            }
        }

        internal void OnInvalidRow(InvalidRowExceptionEventArgs e)
        {
            if (columnErrorHighlight)
            {
                // If none of these flags is set, the row error gets NoAction, so the grid shows no
                // default message.
                if (errorResolved || errorAlreadyShowed || isForceValidateRow)
                {
                    ExceptionHelper.OnInvalidRowException(e);
                    if (isForceValidateRow)
                    {
                        // Clearing the flag limits the forced failure to a single validation pass.
                        isForceValidateRow = false;
                    }
                    if (!errorAlreadyShowed)
                    {
                        // This is a hard cast, so a grid control that is not an OpGridBase throws
                        // InvalidCastException here.
                        var control = (OpGridBase)gridView.GridControl;
                        control.LockControl();
                    }
                }
                else
                {
                    e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
                }
            }
            else
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            }
        }
    }
}
