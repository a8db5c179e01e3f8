/*
 * Wraps the DevExpress FontEdit so that it uses its own registered repository item type. It also
 * exposes edit-value changes, visibility and name through the application's editor interfaces,
 * forwarding each of them to the base editor.
 */
using System;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpFontEdit : FontEdit, IEditValueControl, INamedValue
    {
        /// <summary>
        /// Registers the repository item type once, before any instance is built, so the editor
        /// named by EditorTypeName can be created.
        /// </summary>
        static OpFontEdit()
        {
            OpFontEditRepositoryItem.Register();
        }

        public override string EditorTypeName { get { return "OpFontEdit"; } }

        [Description("Po zmianie EditValue")]
        [Category("Data")]
        public event EventHandler AfterEditValueChanged
        {
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }
        /// <summary>
        /// Returns null if base.Properties is not an OpFontEditRepositoryItem.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new OpFontEditRepositoryItem Properties { get { return base.Properties as OpFontEditRepositoryItem; } }

        #region Constructors

        public OpFontEdit()
            : base()
        {
        }
        #endregion Constructors

        /// <summary>
        /// Interface subscribers are attached directly to the editor's own EditValueChanged.
        /// </summary>
        event EventHandler IEditValueView.EditValueChanged
        {
            add
            {
                base.EditValueChanged += value;
            }

            remove
            {
                base.EditValueChanged -= value;
            }
        }

        bool IEditValueView.Visible
        {
            get { return Visible; }
        }

        string INamedValue.Name
        {
            get
            {
                return Name;
            }
        }
    }
}
