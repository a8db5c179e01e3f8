/*
 * Registers "OpPictureEdit" with the DevExpress editor registry. The registration ties the
 * OpPictureEdit control to this repository item and reuses the stock picture-edit view info and
 * painter, so the editor can be created by its name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Repository item of OpPictureEdit (declared nowhere in the sources): registers the
    /// "OpPictureEdit" editor.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpPictureEditRepositoryItem : RepositoryItemPictureEdit
    {
        static OpPictureEditRepositoryItem()
        {
            Register();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpPictureEdit", typeof(OpPictureEdit), typeof(OpPictureEditRepositoryItem),
                typeof(PictureEditViewInfo), new PictureEditPainter(), true, EditImageIndexes.PictureEdit));
        }

        /// <summary>
        /// This name must equal the one passed to EditorClassInfo in Register, or the item will not
        /// match its registration.
        /// </summary>
        public override string EditorTypeName
        {
            get { return "OpPictureEdit"; }
        }
    }
}
