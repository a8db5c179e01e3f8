/*
 * Registers a DevExpress repository item under the editor name "OpZoomTrackBar", tying that name
 * to the OpZoomTrackBar control, this item, the base view info, a base painter and the zoom track
 * bar image.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Repository item of OpZoomTrackBar (declared nowhere in the sources): registers the
    /// "OpZoomTrackBar" editor.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpZoomTrackBarRepositoryItem : RepositoryItemZoomTrackBar
    {
        /// <summary>
        /// The static constructor runs Register once, before this type is first used.
        /// </summary>
        static OpZoomTrackBarRepositoryItem()
        {
            Register();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpZoomTrackBar", typeof(OpZoomTrackBar), typeof(OpZoomTrackBarRepositoryItem),
                typeof(BaseEditViewInfo), new BaseEditPainter(), true, EditImageIndexes.ZoomTrackBar));
        }

        /// <summary>
        /// Returns the same name Register adds, so this item matches that registration entry.
        /// </summary>
        public override string EditorTypeName
        {
            get { return "OpZoomTrackBar"; }
        }
    }
}
