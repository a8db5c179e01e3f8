/*
 * Configures a most-recently-used text editor: registers it under the name EditorTypeName returns
 * and defaults to a sorted list of at most 100 items. It also raises AfterEditValueChanged after
 * every edit value change. Assign copies those event handlers from another item of the same type,
 * and an error text helper is re-attached whenever the owner editor changes. Masks use the shared
 * OpMaskProperties defaults.
 */
using System;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	[UserRepositoryItem("Register")]
    public class OpMruTextBoxRepositoryItem : RepositoryItemMRUEdit,
        IGridColumnRepositoryItem
    {
        private readonly ErrorTextHelper _triggerHelper;

        /// <summary>
        /// Registers the editor once for the type before first use.
        /// </summary>
        static OpMruTextBoxRepositoryItem()
        {
            Register();
        }

        public OpMruTextBoxRepositoryItem()
        {
            _ibfgc = null;
            _triggerHelper = new ErrorTextHelper(this);
            // These values match the DefaultValue attributes on Sorted and MaxItemCount, so the
            // designer does not serialise them.
            this.Sorted = true;
            this.MaxItemCount = 100;
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            _triggerHelper.Retatch();
        }

        public static void Register()
        {
            // The name here must equal EditorTypeName so the editor can be created by name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                "OpMruTextBox",
                typeof(OpMruTextBox),
                typeof(OpMruTextBoxRepositoryItem),
                typeof(OpMruTextBoxViewInfo),
                new OpButtonEditPainter(),
                true,
                EditImageIndexes.MRUEdit,
                typeof(PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get { return "OpMruTextBox"; }
        }

        protected override MaskProperties CreateMaskProperties()
        {
            return new OpMaskProperties();
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            OpMruTextBoxRepositoryItem focusedItem = item as OpMruTextBoxRepositoryItem;
            if (focusedItem != null)
            {
                // Handlers of the source item's AfterEditValueChanged are added to this item, so
                // the copy raises them as well.
                Events.AddHandler(eventAfterEditValueChanged, focusedItem.Events[eventAfterEditValueChanged]);
            }
        }

        [Browsable(false)]
        public new OpMruTextBox OwnerEdit
        {
            get
            {
                return base.OwnerEdit as OpMruTextBox;
            }
        }

        [DefaultValue(true)]
        public override bool Sorted
        {
            get
            {
                return base.Sorted;
            }
            set
            {
                base.Sorted = value;
            }
        }

        [DefaultValue(100)]
        public override int MaxItemCount
        {
            get
            {
                return base.MaxItemCount;
            }
            set
            {
                base.MaxItemCount = value;
            }
        }

        /// <remarks>
        /// Readonly zapobiega też rozwinięciu fun gridu.
        /// </remarks>
        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;

                // Runs after base.ReadOnly, so the tab stop follows the new read-only state.
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        #region Event registering

        #region AfterEditValueChanged

        private static readonly object eventAfterEditValueChanged = new object();

        /// <summary>
        /// Metoda wywoływana po zatwierdzeniu EditValue.
        /// </summary>
        public event EventHandler AfterEditValueChanged
        {
            add { base.Events.AddHandler(eventAfterEditValueChanged, value); }
            remove { base.Events.RemoveHandler(eventAfterEditValueChanged, value); }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            EventHandler afterEditValueChangedHandler = base.Events[eventAfterEditValueChanged] as EventHandler;
            if (afterEditValueChangedHandler != null)
                afterEditValueChangedHandler(this, e);
        }

        #endregion AfterEditValueChanged

        #endregion Event registering

        #region RepositoryItemTextEdit overrides

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            // Base change handlers run first; AfterEditValueChanged follows on every change, with
            // no cancellation here.
            base.RaiseEditValueChangedCore(e);
            OnAfterEditValueChanged(e);
        }

        #endregion // RepositoryItemTextEdit overrides

        #region IGridColumnRepositoryItem Members

        IBestFittableGridColumn _ibfgc;

        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get
            {
                return _ibfgc;
            }
            set
            {
                _ibfgc = value;
            }
        }

        #endregion
    }
}
