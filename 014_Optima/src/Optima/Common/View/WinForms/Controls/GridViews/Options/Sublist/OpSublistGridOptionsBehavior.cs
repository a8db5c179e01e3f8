/*
 * Behaviour options for the sublist grid view that turn row selection off by default and add two
 * settings for in-place editing: the checkbox column mode when editing starts, and whether that
 * column is greyed out. Both new settings are plain fields whose setters raise no change
 * notification. Assign copies the base options, then, for a source of the same type, both settings
 * through their setters.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist
{
    /// <inheritdoc />
    public class OpSublistGridOptionsBehavior : OpGridOptionsBehaviorBase
    {
        private ColumnChooseModeOnStartEditing columnChooseModeOnStartEditing;
        private bool disableCheckBoxColumnInEip = true;

        /// <inheritdoc />
        public OpSublistGridOptionsBehavior(OpGridSublistView view)
            : base(view)
        {
            columnChooseModeOnStartEditing = ColumnChooseModeOnStartEditing.Default;
            // Turning selection off here matches the DefaultValue(false) on the AllowSelectRows
            // override, so the designer treats this new default as unchanged.
            AllowSelectRows = false;            
        }

        /// <summary>
        /// Pozwala określić tryb edycji kolumn zaznaczenia (checkbox) w Edycji In-Place.
        /// </summary>
        [DefaultValue(ColumnChooseModeOnStartEditing.Default)]
        public ColumnChooseModeOnStartEditing ColumnChooseModeOnStartEditing {
            get => columnChooseModeOnStartEditing;
            set => columnChooseModeOnStartEditing = value;
        }

        /// <summary>
        /// Określa, czy wyszarzać kolumnę do zaznaczania checkboksami podczas Edycji In-Place
        /// </summary>
        [Description("Określa, czy wyszarzać kolumnę do zaznaczania checkboksami podczas Edycji In-Place")]
        [DefaultValue(true)]
        public bool DisableCheckBoxColumnInEip
        {
            get => disableCheckBoxColumnInEip;
            set => disableCheckBoxColumnInEip = value;
        }

        /// <inheritdoc />
        [DefaultValue(false)]
        public override bool AllowSelectRows
        {
            get => base.AllowSelectRows;
            // Overridden only to attach a different DefaultValue; reads and writes still go to the
            // base.
            set => base.AllowSelectRows = value;
        }

        /// <inheritdoc />
        public override void Assign(BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                // A source of any other options type contributes only the base settings.
                var opts = options as OpSublistGridOptionsBehavior;
                if (opts != null)
                {
                    ColumnChooseModeOnStartEditing = opts.ColumnChooseModeOnStartEditing;
                    DisableCheckBoxColumnInEip = opts.DisableCheckBoxColumnInEip;
                }
            }
            finally
            {
                // Being in finally, EndUpdate runs even if a copy throws, so the update count
                // stays balanced.
                EndUpdate();
            }
        }
    }
}
