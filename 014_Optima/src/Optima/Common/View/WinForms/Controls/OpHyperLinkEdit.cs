/*
 * Extends the DevExpress hyperlink editor so that opening a link goes through the repository
 * item's handlers and then the application's UrlRunner, not the base browser launch. Each instance
 * runs the initializer and creates a PasteNativeWindow for itself. The static constructor
 * registers the repository item.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.Accessibility;
using DevExpress.Utils.Window;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpHyperLinkEdit : HyperLinkEdit
    {
        static OpHyperLinkEdit() { new DevExpressInitializer().Initialize(); OpHyperLinkEditRepositoryItem.Register();}

        public OpHyperLinkEdit()
        {
            new DevExpressInitializer().Initialize();
            new PasteNativeWindow(this);
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpHyperLinkEdit";
            }
        }

        Optima.Common.IOptimaContext _optimaContext;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Optima.Common.IOptimaContext OptimaContext
        {
            get {
                return (_optimaContext == null) ? Optima.Common.Logic.OptimaContext.Instance : _optimaContext; }
            set {
                _optimaContext = value; }
        }

        /// <summary>
        /// Lets the ForwardOpenLink handlers see and change the link value in e1, and returns when
        /// CanShowBrowser refuses those args. Otherwise it passes the possibly replaced EditValue
        /// as text to a UrlRunner built from OptimaContext, and a null value becomes an empty
        /// string.
        /// </summary>
        public override void ShowBrowser(object linkValue)
        {
            OpenLinkEventArgs e1 = new OpenLinkEventArgs(linkValue);
            Properties.ForwardOpenLink(e1);
            if (!CanShowBrowser(e1)) return;
            var url = e1.EditValue == null ? string.Empty : e1.EditValue.ToString();
            var runner = new Optima.Common.Helpers.UrlRunner(OptimaContext);
            runner.Run(url, "");
        }

        [Category("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpHyperLinkEditRepositoryItem Properties { get { return base.Properties as OpHyperLinkEditRepositoryItem; } }

        protected override Padding DefaultMargin { get { return OptimaLayout.DefaultEditorMargin; } }
    }
}
