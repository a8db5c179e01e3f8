/*
 * Shared read-only Padding presets for control margins, exposed as static properties.
 */
using System.Windows.Forms;
namespace Optima.Common.View.WinForms.Controls
{
    public class OptimaLayout
    {
        /// <summary>
        /// Padding of 3 left, 1 top, 3 right and 1 bottom.
        /// </summary>
        static readonly Padding _defaultEditorMargin = new Padding(3, 1, 3, 1);
        /// <summary>
        /// A padding of 3 on all four sides.
        /// </summary>
        static readonly Padding _normalMargin = new Padding(3);
        static readonly Padding _emptyMargin = Padding.Empty;

        public static Padding DefaultEditorMargin => _defaultEditorMargin;

        public static Padding NormalMargin => _normalMargin;

        public static Padding EmptyMargin => _emptyMargin;
    }
}
