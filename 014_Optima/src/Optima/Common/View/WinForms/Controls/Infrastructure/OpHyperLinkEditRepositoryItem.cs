using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Repository item of OpHyperLinkEdit (declared nowhere in the sources): registers the
    /// "OpHyperLinkEdit" editor and lets the editor raise OpenLink before it runs the link itself.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpHyperLinkEditRepositoryItem : RepositoryItemHyperLinkEdit
    {
        static OpHyperLinkEditRepositoryItem()
        {
            Register();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpHyperLinkEdit", typeof(OpHyperLinkEdit), typeof(OpHyperLinkEditRepositoryItem),
                typeof(HyperLinkEditViewInfo), new ButtonEditPainter(), true, EditImageIndexes.HyperLinkEdit));
        }

        public override string EditorTypeName
        {
            get { return "OpHyperLinkEdit"; }
        }

        /// <summary>Raises OpenLink; handlers may change e.EditValue or set e.Handled.</summary>
        public void ForwardOpenLink(OpenLinkEventArgs e)
        {
            RaiseOpenLink(e);
        }
    }
}
