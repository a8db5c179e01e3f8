using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Filters.Parser;

namespace MaskedSpinEdit
{
    /// <summary>
    /// Dynamic <see cref="RepositoryItemSpinEdit"/> control behavior manager.
    /// </summary>
    internal class NegativeValueBlocker : IDisposable
    {
        /// <summary>
        /// Target repository item.
        /// </summary>
        private readonly RepositoryItemSpinEdit repositoryItem;

        /// <summary>
        /// Mask associated with the currently managed <see cref="repositoryItem"/>.
        /// </summary>
        private readonly Mask itemMask;

        /// <summary>
        /// Initializes target <see cref="repositoryItem"/> object and its corresponding <see cref="itemMask"/> mask.
        /// </summary>
        /// <param name="repositoryControl">Target repository item.</param>
        /// <param name="mask">Mask associated with the currently managed <see cref="RepositoryItemSpinEdit"/>.</param>
        public NegativeValueBlocker(RepositoryItemSpinEdit repositoryControl, Mask mask)
        {
            repositoryItem = repositoryControl;
            itemMask = mask;

            // The handler stays attached until Dispose runs, so the blocker lives as long as the
            // repository item unless disposed earlier.
            repositoryControl.EditValueChanging += OnEditValueChanging;
            // Hooking Disposed unregisters both handlers when the repository item is disposed, so
            // no separate Dispose call is needed in that case.
            repositoryControl.Disposed += Dispose;
        }

        /// <summary>
        /// <see cref="RepositoryItem.EditValueChanging"/> delegate.
        /// Blocks user typed negative values if the mask is numeric and masked item doesn't allow negative value.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void OnEditValueChanging(object sender, ChangingEventArgs e)
        {
            if (itemMask.MaskType == MaskType.Numeric && !itemMask.AllowNegativeValues)
            {
                if (e.NewValue is string value)
                {
                    // Typed text is cancelled when it starts with a minus sign or with the decimal
                    // separator of the mask culture, falling back to the current culture when the
                    // mask has none.
                    e.Cancel = value.StartsWith("-") || value.StartsWith((repositoryItem.Mask.Culture ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator);
                }
                else if (e.NewValue is decimal)
                {
                    // Non-string values are checked only when boxed as decimal; other numeric
                    // types pass through unchecked.
                    e.Cancel = (decimal)e.NewValue < 0m;
                }
            }
        }

        /// <summary>
        /// Unregisters all events used.
        /// </summary>
        public void Dispose()
        {
            repositoryItem.EditValueChanging -= OnEditValueChanging;
            // Removing handlers that are already detached does nothing, so calling Dispose twice
            // is harmless.
            repositoryItem.Disposed -= Dispose;
        }

        /// <summary>
        /// <see cref="Component.Disposed"/> delegate.
        /// Releases all used resources.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void Dispose(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
