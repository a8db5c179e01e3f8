/*
 * Wraps the DevExpress memo drop-down editor so that its popup is an OpDropDownTextPopupForm. That
 * popup's BeforeShowMenu event is passed on to the editor's OpDropDownTextEditRepositoryItem. The
 * static constructor runs the initializer and registers that repository item, and each instance
 * runs the initializer again.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using System.ComponentModel;
 
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpDropDownTextEdit : MemoExEdit
    {
        static OpDropDownTextEdit() { new DevExpressInitializer().Initialize(); OpDropDownTextEditRepositoryItem.Register(); }

        public OpDropDownTextEdit()
        {
            new DevExpressInitializer().Initialize();
        }

        public override string EditorTypeName { get { return "OpDropDownTextEdit"; } }

        /// <summary>
        /// Hides the base Properties with the typed repository item. The as cast yields null when
        /// the base holds a different repository item type.
        /// </summary>
        [Category("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpDropDownTextEditRepositoryItem Properties { get { return base.Properties as OpDropDownTextEditRepositoryItem; } }

        override protected PopupBaseForm CreatePopupForm() {
            return new OpDropDownTextPopupForm(this);
        }

        /// <summary>
        /// Runs the base subscription first. It then adds or removes the menu handler only when the
        /// popup is the custom form, so a true call followed by a false call leaves no handler
        /// attached.
        /// </summary>
        protected override void SubscribePopupFormEvents(bool subscribe)
        {
            base.SubscribePopupFormEvents(subscribe);
            var pf = PopupForm as OpDropDownTextPopupForm;
            if (pf != null)
            {
                if (subscribe)
                {
                    pf.BeforeShowMenu += PopupForm_BeforeShowMenu;
                }
                else
                {
                    pf.BeforeShowMenu -= PopupForm_BeforeShowMenu;
                }
            }
        }

        void PopupForm_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
        {
            Properties.RaisePopupBeforeShowMenu(sender, e);
        }

        protected override Padding DefaultMargin { get { return OptimaLayout.DefaultEditorMargin; } }

    }
}
