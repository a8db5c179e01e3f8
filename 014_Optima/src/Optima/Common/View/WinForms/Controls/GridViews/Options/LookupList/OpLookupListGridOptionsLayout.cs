/*
 * Layout options for the lookup list grid that add a nested column layout object, created once in
 * the constructor and never replaced. Assign copies the base layout settings, then, for a source
 * of the same type, its column settings into the existing Columns instance.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList
{
    /// <inheritdoc />
    public class OpLookupListGridOptionsLayout : OpGridOptionsLayoutBase
    {
        /// <summary>
        /// Opcje <see cref="OpLookupListGridOptionsColumnLayout"/>.
        /// </summary>
        /// <remarks>
        /// Element nadrzędny <see cref="OpLookupListGridOptionsLayout"/>.
        /// </remarks>
        [Description("Contains options that specify how the columns' and bands' settings are stored to and restored from storage (a stream, xml file or sysytem registry).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpLookupListGridOptionsColumnLayout Columns { get; }

        /// <inheritdoc />
        public override void Assign(BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                OpLookupListGridOptionsLayout opts = options as OpLookupListGridOptionsLayout;
                if (opts != null)
                {
                    // Copying into the existing object instead of swapping the reference keeps the
                    // getter-only Columns the same instance for anyone holding it.
                    Columns.Assign(opts.Columns);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <inheritdoc />
        public OpLookupListGridOptionsLayout()
        {
            // Columns is getter-only, so this is the only place it is set, and it is never null
            // afterwards.
            Columns = new OpLookupListGridOptionsColumnLayout();
        }
    }
}
